/*
 * Combines an element on the object tagged check_area, which starts clear and is judged on
 * trigger-enter against quest_item, with the manager's general trigger-enter collision clear
 * check.
 */
using UnityEngine;

public class Question537 : QuestionBase {

	private const string COLLISION = "Question537_Collision";

	public Question537( ) {

	}

	protected override void Start( ) {
		base.Start();
            QuestionJudgeManager _manager = QuestionJudgeManager.Create();
            GameObject _check = GameObject.FindGameObjectWithTag("check_area");
            GameObject _target = GameObject.FindGameObjectWithTag("clear_target");
            QuestionElement _element = QuestionElement.Create(_check, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_area", "quest_item");
            _element.SetDafaultClearState(true);
            _manager.AddElement(_element);
            // The general check is registered after the element is added; both are held by the
            // same judge manager.
            _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
	}

	protected override void Update( ) {
		base.Update ();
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
