/*
 * Makes StandStillObjects of quest_item objects and two trigger-entry elements on Goal0 and Goal1,
 * each comparing its own name with Ball, with clear counting enabled. It also attaches an
 * AnchoredJointLineRenderer to the first child of QUEST_ROOT_ball1.
 */
using UnityEngine;

/// <summary>
/// Question628 : ステウォーイング
/// 落下していくブロックを同時にゲット
/// 1トびコンニャク
/// </summary>
public class Question628 : QuestionBase
{
    private const string COLLISION = "Question628_Collision";

    public Question628() : base(){}

    protected override void Start()
    {
        base.Start();

        StandStillObject[] _passers = StandStillObject.InitAll("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        _manager.SetClearCount(true);

		for(int i = 0; i < 2; i++) 
		{
			GameObject _goals = GameObject.Find("Goal"+i);

            QuestionElement _element = QuestionElement.Create(_goals, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, _goals.name, "Ball");

            _manager.AddElement(_element);
		}

        // QUEST_ROOT_ball1 must exist and have at least one child, or GetChild(0) fails.
        GameObject.Find("QUEST_ROOT_ball1").transform.GetChild(0).gameObject.AddComponent<AnchoredJointLineRenderer>();

    }

    /// <summary>
    /// Updates the frame.
    /// </summary>

	protected override void Update()
	{

		base.Update();

    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
