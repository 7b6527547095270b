/*
 * Clears when two elements agree. The object tagged left_clear_target is judged on trigger-enter
 * against check_target, and the object tagged quest_item, which starts in the clear state, is
 * judged on trigger-exit against check_area. On game clear, the object tagged field_left is tinted
 * with m_Color.
 */
using UnityEngine;

public class Question530 : QuestionBase {

	private const string COLLISION = "Question530_Collision";

	public Question530( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject _target = GameObject.FindGameObjectWithTag("left_clear_target");
        GameObject _field = GameObject.FindGameObjectWithTag("quest_item");
        QuestionElement _element1 = QuestionElement.Create(_target, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element1.SetCompareAttribute(QuestionElement.CompareType.TAG, "left_clear_target", "check_target");
            _manager.AddElement(_element1);

        QuestionElement _element2 = QuestionElement.Create(_field, EventTarget.CollisionType.TRIGGER_EXIT, true);
            // The element is put in the clear state before any exit event has been seen.
            _element2.SetDafaultClearState(true);
            _element2.SetCompareAttribute(QuestionElement.CompareType.TAG, "quest_item", "check_area");
            _manager.AddElement(_element2);
            _manager.RegisterOnGameClearDelegate(()=>{
                        // field_left is looked up each time the clear delegate runs, not once
                        // during Start.
                        ExtendUtil.SetColor(GameObject.FindGameObjectWithTag("field_left"), m_Color);
            });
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
