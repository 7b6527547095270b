/*
 * Switches gravity to zero and frees each check target's parent body for physics. It clears once
 * the clear target's trigger registers the count of 5 from check targets, with
 * SetAboveRequireCount enabled. A line renderer is added to the object found by the name
 * parts_bow.
 */
using UnityEngine;

public class Question312 : QuestionBase {

	private const string COLLISION = "Question312_Collision";

	public Question312() : base() { }

	protected override void Start() {
		// Gravity is set before base.Start runs, so the base setup already runs with zero gravity
		// in place.
		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

		base.Start();


	
		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();
		_judgeManager.SetClearCount(true);

		GameObject[] _checkObjects = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		for(int i = 0; i < _checkObjects.Length; i++) {
			// Turning isKinematic off makes these parent bodies respond to forces and collisions.
			_checkObjects[i].transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}

		GameObject _clearObject = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		QuestionElement _element = _clearObject.AddComponent<QuestionElement>();
		
		_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true, 5);
		_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CLEAR_TARGET, Tags.CHECK_TARGET);
		_element.SetAboveRequireCount(true);

		_judgeManager.AddElement(_element);

		//----- ラインを追加 -----//
		GameObject.Find("parts_bow").AddComponent<AnchoredJointLineRenderer>();
	}

	/**
	 * 更新
	 */
	protected override void Update() {
		base.Update();
	}

	/**
	 * クリアチェック
	 * ture : クリア
	 * false : 失敗
	 */
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	/**
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
