/*
 * Freezes the check targets, draws joint lines on those whose parent has a SpringJoint2D, and puts
 * a single element on the clear target that waits for check targets to enter its trigger.
 */
using UnityEngine;

public class Question311 : QuestionBase {

	private const string COLLISION = "Question311_Collision";

	public Question311() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- 動かない物体設定 -----//
		StandStillObject.InitAll(Tags.CHECK_TARGET);

		//---------- クリア判定 ----------//
		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		// Each target must have a parent object, because the joint is looked up on the parent.
		for(int i = 0; i < _targets.Length; i++) {

			//----- ターゲットがスプリングジョイントを持っていたら、ラインを表示 -----//
			if((_targets[i].transform.parent.gameObject.GetComponent<SpringJoint2D>()) != null) {
				_targets[i].AddComponent<AnchoredJointLineRenderer>();
			}
		}

		GameObject _clear = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		QuestionElement _element = _clear.AddComponent<QuestionElement>();

		// The required count is the number of check targets found: four targets means four
		// entries. Unlike the similar setups here, this one does not call SetClearCount.
		_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true, _targets.Length);
		_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CLEAR_TARGET, Tags.CHECK_TARGET);

		_judgeManager.AddElement(_element);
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
