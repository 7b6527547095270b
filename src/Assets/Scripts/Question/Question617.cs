/*
 * Creates a single clear element on the object named Goal, cleared on trigger-enter with
 * check_target and flag true. It also switches the physics drawing colour and the manager's text
 * colour to black.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question617 : QuestionBase {

	private const string COLLISION = "Question617_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		QuestionJudgeManager _mgr = QuestionJudgeManager.Create ();
		// The colour is set on the shared PhysicsDrawManagerScript instance, not on this question.
		SingletonScript<PhysicsDrawManagerScript>.Instance.drawColor = Color.black;
		_mgr.SetTextColor (Color.black);
		GameObject _obj = GameObject.Find ("Goal");
		QuestionElement _element = QuestionElement.Create (_obj, EventTarget.CollisionType.TRIGGER_ENTER, true);
		_element.SetCompareAttribute (QuestionElement.CompareType.TAG, _obj.tag, "check_target");
		_mgr.AddElement (_element);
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
