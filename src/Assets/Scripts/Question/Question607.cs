/*
 * Builds a chain of clear elements. One element watches ChariCollider for trigger-enter against
 * field_right, and sixteen more watch pairs of named colliders for trigger-exit. Each paired
 * collider's parent is set to ignore collisions with the three chari colliders, and a game-clear
 * delegate tints field_right.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question607 : QuestionBase {

	private const string COLLISION = "Question607_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		QuestionJudgeManager _manager = QuestionJudgeManager.Create ();
		GameObject _chariCol = GameObject.Find ("ChariCollider");
		QuestionElement _chariElement = QuestionElement.Create (_chariCol, EventTarget.CollisionType.TRIGGER_ENTER, true);
		_chariElement.SetCompareAttribute (QuestionElement.CompareType.TAG, _chariElement.tag, "field_right");
		_manager.AddElement (_chariElement);
		// The loop steps down by two, because --i below uses up a second index on each pass: the
		// pairs are (31,30), (29,28) ... (1,0), which gives 16 elements.
		for (int i = 31; i >= 1; i--) {

			GameObject _currentObj = GameObject.Find ("Collider_" + i);
			GameObject _nextObj = GameObject.Find ("Collider_" + (--i));
			// Each element starts cleared and, on trigger-exit, compares the names of the current
			// collider and the next lower one.
			QuestionElement _element = QuestionElement.Create (_currentObj, EventTarget.CollisionType.TRIGGER_EXIT, true);
			_element.SetCompareAttribute (QuestionElement.CompareType.NAME, _currentObj.name, _nextObj.name);
			_element.SetDafaultClearState (true);
			_manager.AddElement (_element);

			IgnoreCollisionWithChari (_currentObj.transform.parent.GetComponent<Collider2D> ());
			IgnoreCollisionWithChari (_nextObj.transform.parent.GetComponent<Collider2D> ());
		}
		_manager.RegisterOnGameClearDelegate (delegate () {
			ExtendUtil.SetColor (GameObject.FindGameObjectWithTag ("field_right"), m_Color);
		});
	}

	/// <summary>
	/// Looks up the three chari colliders by name on every call, so each loop pass above runs six
	/// lookups. It then turns off collisions between col1 and each of them.
	/// </summary>
	private void IgnoreCollisionWithChari(Collider2D col1){
		Collider2D[] cols = new Collider2D[3];
		cols[0] = GameObject.Find ("TireCol0").GetComponent<Collider2D>();
		cols[1] = GameObject.Find ("TireCol1").GetComponent<Collider2D>();
		cols[2] = GameObject.Find ("chariAnimation").GetComponent<Collider2D>();

		for (int j=0; j<3; j++) {
			Physics2D.IgnoreCollision(col1, cols[j]);
		}

		// Assumes col1's parent carries a Rigidbody2D; setting isKinematic to false makes that
		// body dynamic, so it is driven by physics while ignoring the chari.
		col1.transform.parent.GetComponent<Rigidbody2D> ().isKinematic = false;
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
