using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Question1045 : QuestionBase {
	private const string COLLISION = "Question1045_Collision";

	public Question1045() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
        PhysicsDrawManagerScript.Instance.BouncinessMode = true;
		List<GameObject> _logs = new List<GameObject>();
		EventTarget _target = GameObject.FindGameObjectWithTag("check_area").GetComponent<EventTarget>();
		_target.AddOnHitAction((Collider2D collider) => {
			var obj = collider.gameObject;
			if (!obj.tag.Equals("quest_item")) {
				return;
			}
			_logs.Add(obj);
			// 指定Colliderを、OnHit後に解除する
			StartCoroutine(RequestEnableOff(obj.GetComponent<Collider2D>()));
			obj.GetComponent<SpriteRenderer>().enabled = false;
			obj.GetRigidbody().isKinematic = true;
		});
		RegisterResetDelegate(() => {
			StopAllCoroutines();
			foreach (var obj in _logs) {
				obj.GetComponent<Collider2D>().enabled = true;
				obj.GetComponent<SpriteRenderer>().enabled = true;
				obj.GetRigidbody().isKinematic = true;
			}
			_logs.Clear();
		});
	}

	/// <summary>
	/// Colliderの機能をOffにするCoroutine
	/// </summary>
	/// <returns>The enable off.</returns>
	/// <param name="collider">Collider.</param>
	private IEnumerator RequestEnableOff(Collider2D collider) {
		// 当たり判定の後、OffにするためYield return nullを挟む
		yield return null;
		collider.enabled = false;
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// Problem's clear check
	/// </summary>
	/// <returns><c>true</c>, if clear was checked, <c>false</c> otherwise.</returns>
	public override bool CheckClear() {
		return m_GameClear;
	}

	/// <summary>
	/// Resets the question.
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
