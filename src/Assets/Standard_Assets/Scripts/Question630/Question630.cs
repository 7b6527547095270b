/*
 * Clears when Collider0 registers a trigger entry from Collider1, compared by name, with clear
 * counting enabled on the manager.
 */
using UnityEngine;

/// <summary>
/// Question630 : ステたってガンマン
/// 二つのオブジェクトに触れる
/// </summary>
public class Question630 : QuestionBase
{
	private const string COLLISION = "Question630_Collision";

	public Question630() : base(){}

	protected override void Start()
	{
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // The ++i inside the body makes i 1, and the step of 2 makes it 3, so the loop runs
        // exactly once.
        for (int i = 0; i < 2; i += 2)
        {
            GameObject _collider1 = GameObject.Find("Collider" + i);
            GameObject _collider2 = GameObject.Find("Collider" + (++i));

            QuestionElement _clearElement = QuestionElement.Create(_collider1, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _clearElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _collider1.name, _collider2.name);
            _manager.AddElement(_clearElement);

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
