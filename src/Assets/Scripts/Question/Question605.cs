/*
 * Creates a judge manager right after the base setup and enables its trigger-enter clear check
 * with the flag false. A clear action is chained onto the object that call returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question605 : QuestionBase {

	private const string COLLISION = "Question605_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		mQuestionMng.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, false)
			.AddOnClearAction (delegate (GameObject pObject) {
			// The tagged field is found on every call rather than cached, then tinted with
			// m_Color.
			ExtendUtil.SetColor (GameObject.FindGameObjectWithTag ("field_right"), m_Color);
		});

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
