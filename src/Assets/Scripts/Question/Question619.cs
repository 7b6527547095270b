/*
 * Sets zero gravity, moves the manager text to (0, 0.32), and makes each check_target a clear
 * element that fires on trigger-enter with clear_target. Clearing a target hides the ChariObject
 * two levels above it, and reset shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question619 : QuestionBase {

	private const string COLLISION = "Question619_Collision";

	// Use this for initialization
	protected override void Start () {

		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start();
		QuestionJudgeManager _mgr = QuestionJudgeManager.Create ();
		
		_mgr.SetTextPosition (new Vector2 (0.0f, 0.32f));
		GameObject[] _arr = GameObject.FindGameObjectsWithTag ("check_target");
		foreach (GameObject _obj in _arr) {
			QuestionElement _element = QuestionElement.Create (_obj, EventTarget.CollisionType.TRIGGER_ENTER, false);
			_element.SetCompareAttribute (QuestionElement.CompareType.TAG, "check_target", "clear_target");
			// Assumes the ChariObject sits on the grandparent of each check_target; the reference
			// is captured per iteration for both delegates.
			ChariObject _root = _obj.transform.parent.parent.gameObject.GetComponent<ChariObject>();
			Debug.Log(_root);
			_element.AddOnClearAction(delegate(GameObject pObject) {
				_root.SetVisibility(false);
			});

			RegisterResetDelegate(delegate() {
				Debug.Log(_root);
				_root.SetVisibility(true);
			});
			_mgr.AddElement(_element);
		}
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
