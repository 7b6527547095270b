/*
 * Judges two targets against check_target: clear_target starts uncleared, while left_clear_target
 * starts cleared. When left_clear_target's clear action fires, the field_right object loses its
 * collider and its sprite. Both the reset delegate and OnDisable turn them back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question615 : QuestionBase {

	private const string COLLISION = "Question615_Collision";

	/// <summary>
	/// Cached in Start and shared by the clear action, the reset delegate and OnDisable.
	/// </summary>
	private GameObject mFieldRight;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		mFieldRight = GameObject.FindGameObjectWithTag ("field_right");

		GameObject _obj = GameObject.FindGameObjectWithTag ("clear_target");
		GameObject _leftObj = GameObject.FindGameObjectWithTag ("left_clear_target");

		QuestionElement _element = QuestionElement.Create (_obj, EventTarget.CollisionType.TRIGGER_ENTER, false);
		_element.SetCompareAttribute (QuestionElement.CompareType.TAG, "clear_target", "check_target");
		mManager.AddElement (_element);

		QuestionElement _leftElement = QuestionElement.Create (_leftObj, EventTarget.CollisionType.TRIGGER_ENTER, false);
		_leftElement.SetCompareAttribute (QuestionElement.CompareType.TAG, "left_clear_target", "check_target");
		_leftElement.SetDafaultClearState (true);
		mManager.AddElement (_leftElement);

		// Registered after AddElement; the action hides field_right by disabling both its collider
		// and its renderer.
		_leftElement.AddOnClearAction (delegate (GameObject pObject) {

			mFieldRight.GetComponent<Collider2D>().enabled = false;
			mFieldRight.GetComponent<SpriteRenderer>().enabled = false;

		});

		RegisterResetDelegate(delegate() {
			mFieldRight.GetComponent<Collider2D>().enabled = true;
			mFieldRight.GetComponent<SpriteRenderer>().enabled = true;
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

	/// <summary>
	/// Restores field_right when this component is disabled, so a hidden field does not stay
	/// hidden. mFieldRight must already have been set by Start.
	/// </summary>
	void OnDisable(){
		mFieldRight.GetComponent<Collider2D>().enabled = true;
		mFieldRight.GetComponent<SpriteRenderer>().enabled = true;

	}

}
