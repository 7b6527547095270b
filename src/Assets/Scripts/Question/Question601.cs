/*
 * Sets up a question judged on the single object tagged check_target. Instead of creating a judge
 * manager, it takes the one already on this object, wraps the target in an element and registers
 * the element there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question601 : QuestionBase {

	private const string COLLISION = "Question601_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		// Relies on a QuestionJudgeManager already attached to this object; otherwise GetComponent
		// returns null and the AddElement call below throws.
		QuestionJudgeManager mManager = GetComponent<QuestionJudgeManager> ();

		GameObject _obj = GameObject.FindGameObjectWithTag ("check_target");
		QuestionElement _element = QuestionElement.Create (_obj);
		// Collider events are stripped and the element starts in the cleared state, so the
		// rotation limit (0.0f, 3.0f) is the only clear setting applied here.
		_element.AllDeleteColliderEvents ();
		_element.SetDafaultClearState (true);
		_element.SetClearRotationLimit (0.0f, 3.0f);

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
