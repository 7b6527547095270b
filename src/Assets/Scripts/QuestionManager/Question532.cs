/*
 * Judges a single element, the object tagged check_target, which clears when it trigger-enters
 * something tagged field_bottom. Clear counting is switched on in the judge manager before the
 * element is added.
 */
using UnityEngine;

public class Question532 : QuestionBase {

	private const string COLLISION = "Question532_Collision";

	public Question532( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        judgeManager.SetClearCount(true);
        // FindGameObjectWithTag returns one object, so only one check_target is judged even if
        // several exist.
        GameObject _target = GameObject.FindGameObjectWithTag("check_target");
        QuestionElement _element = QuestionElement.Create(_target, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
        judgeManager.AddElement(_element);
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
