/*
 * Judges the question by a trigger-enter element on MaruCollider that matches the RedBall object
 * by name. Clear counting is then switched on for the manager.
 */
using UnityEngine;

public class Question675 : QuestionBase {

	const string COLLISION = "Question675_Collision";


	protected override void Start()
	{
		base.Start ();

		var manager = QuestionJudgeManager.Create ();
		GameObject _collider = GameObject.Find ("MaruCollider");
		GameObject _maru = GameObject.Find ("RedBall");
		var element = QuestionElement.Create(_collider, EventTarget.CollisionType.TRIGGER_ENTER, true);
		// The names are read from the found objects, so the comparison follows whatever those
		// scene objects are called.
		element.SetCompareAttribute (QuestionElement.CompareType.NAME, _collider.name, _maru.name);
		manager.AddElement (element);

		manager.SetClearCount (true);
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
