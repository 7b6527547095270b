/*
 * Turns field_right into one clear element that counts trigger-enter hits with check_target,
 * passing 4 as the count. Each check_target that hits has its ChariObject grandparent switched
 * off. The reset delegate switches ChariObjectSmall0 to ChariObjectSmall3 back on, and OnDisable
 * destroys the element.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Question620 : QuestionBase {

	private const string COLLISION = "Question620_Collision";

	private QuestionElement mElement;

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		StandStillObject[] _par = StandStillObject.InitAll ("quest_item");

		GameObject _field = GameObject.FindGameObjectWithTag ("field_right");

		QuestionJudgeManager _mgr = QuestionJudgeManager.Create ();
		int _hitCount = 4;
		this.mElement = QuestionElement.Create (_field, EventTarget.CollisionType.TRIGGER_ENTER, false, _hitCount);
		this.mElement.SetCompareAttribute (QuestionElement.CompareType.TAG, _field.tag, "check_target");
		this.mElement.AddOnHitAction (delegate(Collider2D pCollider) {
			// Hits from other tags are ignored; for a check_target, the grandparent two levels up
			// is hidden and frozen.
			if(!pCollider.gameObject.tag.Equals("check_target")) return;
			SetChariActive(pCollider.gameObject.transform.parent.parent.gameObject, false);
		});

		_mgr.AddElement (mElement);

		RegisterResetDelegate (delegate() {
			// The 4 here matches _hitCount, so the names run from ChariObjectSmall0 to
			// ChariObjectSmall3.
			for(int i=0;i<4; i++){
				SetChariActive(GameObject.Find("ChariObjectSmall" + i), true);

			}
		});
	}

	/// <summary>
	/// Turns colliders and sprites on or off under pObject and makes its rigidbodies kinematic when
	/// pFlag is false, so hidden objects stop moving and colliding.
	/// </summary>
	private void SetChariActive(GameObject pObject, bool pFlag){
		Collider2D[] _cols = ExtendUtil.GetComponentList<Collider2D> (pObject);
		SpriteRenderer[] _sps = ExtendUtil.GetComponentList<SpriteRenderer> (pObject);
		Rigidbody2D[] _rigs = ExtendUtil.GetComponentList<Rigidbody2D> (pObject);
		
		foreach (Collider2D _col in _cols) {
			_col.enabled = pFlag;
		}
		foreach (SpriteRenderer _sp in _sps) {
			_sp.enabled = pFlag;
		}
		foreach (Rigidbody2D _rig in _rigs) {
			_rig.isKinematic = !pFlag;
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

	/// <summary>
	/// Destroys the QuestionElement component created in Start when this question is disabled.
	/// </summary>
	void OnDisable (){
		Destroy (mElement);
	}
}
