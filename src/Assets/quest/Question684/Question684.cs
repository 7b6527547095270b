/*
 * Judges one trigger enter on the Ball object itself, comparing the names Ball and Goal, so the
 * check is raised from the ball's own collider.
 */
using UnityEngine;

public class Question684 : QuestionBase {

	//ボールがゴールと接触する
	const string COLLISION = "Question684_Collision";

	protected override void Start()
	{
		base.Start ();

        var manager = QuestionJudgeManager.Create();
        GameObject _ball = GameObject.Find("Ball");
        GameObject _goal = GameObject.Find("Goal");
        var _ballElement = QuestionElement.Create(_ball, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _ballElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _ball.name, _goal.name);
        manager.AddElement(_ballElement);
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
