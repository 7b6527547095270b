/*
 * Sets zero gravity and initialises all quest_item objects as stand-still objects. It then
 * registers the object named target so that it clears on trigger-enter with check_target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question616 : QuestionBase {

	private const string COLLISION = "Question616_Collision";

	// Use this for initialization
	protected override void Start () {

		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start();
		
		StandStillObject[] _par = StandStillObject.InitAll ("quest_item");
		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		GameObject _obj = GameObject.Find ("target");
		QuestionElement _element = QuestionElement.Create (_obj, EventTarget.CollisionType.TRIGGER_ENTER, false);
		// The first tag passed is the element's own tag, so the comparison follows whatever tag
		// the target object carries in the scene.
		_element.SetCompareAttribute (QuestionElement.CompareType.TAG, _element.tag, "check_target");
		mManager.AddElement (_element);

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
