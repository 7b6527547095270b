/*
 * Sets a black drawing color, hides the Finish object's sprite, and has a QuestionJudgeManager
 * detect clearing through a trigger-enter collision. The returned target gets a black anchored
 * line with a maximum distance of 4. OnDisable gives Finish its white color back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question604 : QuestionBase {
	
	private const string COLLISION = "Question604_Collision";

	/// <summary>
	/// Stored so that OnDisable can reach the same object that Start hid.
	/// </summary>
	private GameObject mFinish;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		SingletonScript<PhysicsDrawManagerScript>.Instance.drawColor = Color.black;

		this.mFinish = GameObject.FindGameObjectWithTag ("Finish");
		// An alpha of zero makes the sprite fully transparent while keeping the object in the
		// scene.
		this.mFinish.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);

		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		EventTarget mCol = mQuestionMng.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, true);

		AnchoredJointLineRenderer mJoint = mCol.gameObject.AddComponent<AnchoredJointLineRenderer>();
		mJoint.Color = Color.black;
		mJoint.MaxDistance = 4.0f;

		GetComponent<QuestionJudgeManager> ().SetTextColor (Color.black);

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

	void OnDisable(){

		// White restores the sprite's visibility for whatever is shown after this question.
		this.mFinish.GetComponent<SpriteRenderer> ().color = Color.white;
	}
}
