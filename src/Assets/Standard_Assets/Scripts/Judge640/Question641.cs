/*
 * Builds two trigger-entry clear elements from numbered colliders and enables clear counting on
 * the manager. The loop pairs Collider0 with Collider1 and Collider2 with Collider3, but only the
 * odd-numbered collider of each pair becomes an element.
 */
using UnityEngine;

/// <summary>
/// Question641 : ステたぎ道
/// フタを開けて玉を進ませる
/// </summary>
public class Question641 : QuestionBase
{
    private const string COLLISION = "Question641_Collision";

    public Question641() : base(){}

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

		// The extra ++i inside the loop makes i take 0 and then 2, giving exactly two passes.
		for(int i = 0; i < 4; i++)
		{
			GameObject _collider1 = GameObject.Find("Collider"+i);
			GameObject _collider2 = GameObject.Find("Collider"+ (++i) );

            QuestionElement _element = QuestionElement.Create(_collider2, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
            _manager.AddElement(_element);
		}

        _manager.SetClearCount(true);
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
