/*
 * Judges one trigger enter on the Goal object by comparing the names of Goal and Ball, so the
 * question is decided when Ball enters the goal's trigger.
 */
using UnityEngine;

public class Question678 : QuestionBase {

	const string COLLISION = "Question678_Collision";	//ボールがゴールに触れたら

	protected override void Start()
	{
		base.Start ();
		var manager = QuestionJudgeManager.Create ();
        GameObject _ball = GameObject.Find("Ball");
        GameObject _goal = GameObject.Find("Goal");
        var _goalElement = QuestionElement.Create(_goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _goalElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _goal.name, _ball.name);
        manager.AddElement(_goalElement);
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
