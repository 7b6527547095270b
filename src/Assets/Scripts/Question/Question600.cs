/*
 * Sets up a question whose clear state is judged by trigger-enter collisions. After the base
 * setup, it creates a judge manager and enables that manager's collision clear check with the flag
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question600 : QuestionBase {

	private const string COLLISION = "Question600_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		mManager.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, true);
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();
	}
	
	public override bool CheckClear ()
	{

		return m_GameClear;
	}
	
	
	public override void ResetQuestion ()
	{
		base.ResetQuestion ();
		
	}
}
