/*
 * Switches physics to zero gravity, then sets up a trigger-enter clear check with the flag false
 * and moves the judge manager's text to (0, -2.4).
 */
using UnityEngine;
using UnityEngine.UI;

public class Question611 : QuestionBase {

	private const string COLLISION = "Question611_Collision";

	// Use this for initialization
	protected override void Start () {

		// Gravity is changed before base.Start, so the base setup already runs with zero gravity.
		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

		base.Start();
		
		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		mQuestionMng.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, false);

		// Fetched again through GetComponent on this object, so the text position is applied to
		// the manager attached here.
		QuestionJudgeManager _manager = GetComponent<QuestionJudgeManager> ();
		_manager.SetTextPosition (new Vector2 (0.0f, -2.4f));
		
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
