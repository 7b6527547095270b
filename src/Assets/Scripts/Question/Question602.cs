/*
 * Initialises every object tagged quest_item as a movable stand-still object. It then creates a
 * judge manager set to check trigger-enter collisions against the object tagged field_right.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question602 : QuestionBase {

	private const string COLLISION = "Question602_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		MovableStandStillObject.InitAll ("quest_item");
		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		mManager.SetCollisionToField (EventTarget.CollisionType.TRIGGER_ENTER, "field_right");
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
