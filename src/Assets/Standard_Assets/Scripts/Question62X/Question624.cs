/*
 * Clears when Collider0 registers a trigger entry from Collider1, compared by name, and then tints
 * the field_left object with m_Color.
 */
using UnityEngine;

/// <summary>
/// Question624 : ステんレーザーとバー
/// 二つのコライダーに、同時にバーが触れているか
/// </summary>
public class Question624 : QuestionBase
{
    
    private const string COLLISION = "Question624_Collision";

    public Question624() : base(){}

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        _manager.SetTextPosition(new Vector2(2.45f, 0.0f));

        // The ++i inside the body makes i 1, and the step of 2 makes it 3, so the loop runs
        // exactly once, for Collider0 and Collider1.
        for (int i = 0; i < 2; i += 2)
        {
            GameObject _collider1 = GameObject.Find("Collider" + i);
            GameObject _collider2 = GameObject.Find("Collider" + (++i));

            QuestionElement _clearElement = QuestionElement.Create(_collider1, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
            _clearElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _collider1.name, _collider2.name);
            _clearElement.AddOnClearAction(delegate(GameObject pObject)
            {
                 ExtendUtil.SetColor(GameObject.FindGameObjectWithTag("field_left"), m_Color);
            });
            _manager.AddElement(_clearElement);
        }

    }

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
