/*
 * Sets up a question whose judge manager checks trigger-enter collisions with the flag true; no
 * elements are added here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question610 : QuestionBase {

	private const string COLLISION = "Question610_Collision";

	private QuestionElement mElement;

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		mQuestionMng.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, true);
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
