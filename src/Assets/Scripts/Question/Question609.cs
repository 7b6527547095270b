/*
 * Creates a trigger-enter clear check with the flag false. It then attaches an
 * AnchoredJointLineRenderer to the first object found with the quest_item tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question609 : QuestionBase {
	
	private const string COLLISION = "Question609_Collision";
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		mManager.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, false);

		GameObject _obj = GameObject.FindGameObjectWithTag ("quest_item");
		// Only the one object returned by the tag lookup gets the renderer; the returned component
		// reference is not used further.
		AnchoredJointLineRenderer _joint = _obj.AddComponent<AnchoredJointLineRenderer>();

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
