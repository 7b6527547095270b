/*
 * Initialises every quest_item as a stand-still object, then creates a judge manager that checks
 * trigger-enter collisions against the object tagged field_bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question612 : QuestionBase {

	private const string COLLISION = "Question612_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		StandStillObject.InitAll ("quest_item");
		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		mManager.SetCollisionToField (EventTarget.CollisionType.TRIGGER_ENTER, "field_bottom");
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
