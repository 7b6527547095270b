/*
 * Every clear_target must touch the check_target, which stays non-colliding until chariAnimation
 * is hit. Each cleared target hides its collider and sprite. Reset delegates turn the check_target
 * collider off again and restore every target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question613 : QuestionBase {

	private const string COLLISION = "Question613_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		QuestionJudgeManager mManager = QuestionJudgeManager.Create ();
		GameObject[] _arr = GameObject.FindGameObjectsWithTag ("clear_target");
		GameObject _checkTarget = GameObject.FindGameObjectWithTag ("check_target");
		// The check_target starts with its collider off, so no target can clear before the first
		// hit on chariAnimation.
		_checkTarget.GetComponent<Collider2D> ().enabled = false;

		// Any hit enables the check_target collider; the action does not look at what was hit.
		GameObject.Find ("chariAnimation").AddComponent<EventTarget>().AddOnHitAction (delegate(Collision2D pCollision) {
			_checkTarget.GetComponent<Collider2D> ().enabled = true;
		});

		RegisterResetDelegate (delegate() {
			_checkTarget.GetComponent<Collider2D>().enabled = false;
		});

		for (int i=0; i<_arr.Length; i++) {
			QuestionElement _element = QuestionElement.Create(_arr[i], EventTarget.CollisionType.TRIGGER_ENTER, false);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
			// _element is declared inside the loop, so each delegate captures its own element
			// rather than the last one.
			_element.AddOnClearAction(delegate (GameObject pObject) {
				_element.gameObject.GetComponent<Collider2D>().enabled = false;
				_element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			});
			mManager.AddElement(_element);

			RegisterResetDelegate(delegate() {
				_element.gameObject.GetComponent<Collider2D>().enabled = true;
				_element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			});
		}

		// Adds a line renderer joint to the object found by the check_target tag.
		GameObject.FindGameObjectWithTag("check_target").AddComponent<AnchoredJointLineRenderer>();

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
