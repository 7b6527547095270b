/*
 * Sets zero gravity and builds one clear element per clear_target, each cleared on trigger-enter
 * with check_target. Clearing a target tints every sprite under its parent hoop with m_Color, and
 * a reset delegate paints those sprites white again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question614 : QuestionBase {

	private const string COLLISION = "Question614_Collision";

	// Use this for initialization
	protected override void Start () {

		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

		base.Start();
		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		mQuestionMng.SetTextPosition (new Vector2 (0.0f, -4.0f));
		GameObject[] _arr = GameObject.FindGameObjectsWithTag ("clear_target");		
		for (int i=0; i<_arr.Length; i++) {
			// Copied into a loop-local variable so that each delegate below keeps its own target.
			GameObject _obj = _arr[i];
			QuestionElement _element = QuestionElement.Create(_obj, EventTarget.CollisionType.TRIGGER_ENTER, false);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
			RegisterResetDelegate(delegate () {
				SetHoopColor(_obj.transform.parent.gameObject, Color.white);
			});

			_element.AddOnClearAction(delegate (GameObject pObject) {
				SetHoopColor(_obj.transform.parent.gameObject, m_Color);
			});

			mQuestionMng.AddElement(_element);
		}
	}

	/// <summary>
	/// Sets the colour of every SpriteRenderer that ExtendUtil.GetComponentList returns for pRoot;
	/// if the list is empty, nothing changes.
	/// </summary>
	private void SetHoopColor(GameObject pRoot, Color pColor){
		SpriteRenderer[] _arr = ExtendUtil.GetComponentList<SpriteRenderer> (pRoot);
		foreach (SpriteRenderer _renderer in _arr) {
			_renderer.color = pColor;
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
