/*
 * Judges the question by a single trigger-enter element on the parts_goal object. The element is
 * set up to compare the clear_target and check_target tags with a count argument of 1, and it is
 * registered with a newly created judge manager.
 */
using UnityEngine;

public class Question671 : QuestionBase {

	const string COLLISION = "Question671_Collision";

	protected override void Start()
	{
		base.Start ();
        var manager = QuestionJudgeManager.Create();
        GameObject _gb_parts_goal = GameObject.Find("parts_goal");
        GameObject _gb_parts_trigger = GameObject.Find("CarRedTrigger");

        // The element is created on parts_goal, so its trigger events are the goal's own trigger
        // contacts.
        var _element = QuestionElement.Create(_gb_parts_goal, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
        manager.AddElement(_element);
    }

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}
}
