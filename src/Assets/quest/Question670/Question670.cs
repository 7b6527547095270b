/*
 * Switches physics to zero gravity, then judges the question by one judge element on the PlayArea
 * object. The element fires on a trigger exit and is set up to compare the clear_target and
 * check_target tags with a count argument of 1.
 */
using UnityEngine;

public class Question670 : QuestionBase {

	const string COLLISION = "Question670_Collision";

	protected override void Start()
	{
		// Gravity is set before base.Start, so the base setup already runs under zero gravity.
		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start ();

		var manager = QuestionJudgeManager.Create ();
		var playArea = GameObject.Find ("PlayArea");

		var ball = GameObject.Find ("Ball");
		// The trigger-exit type means the check runs when a collider leaves the play area, not
		// when it enters.
		var element = QuestionElement.Create(playArea, EventTarget.CollisionType.TRIGGER_EXIT, true, 1);
		element.SetCompareAttribute (QuestionElement.CompareType.TAG, "clear_target", "check_target");
		manager.AddElement (element);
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
