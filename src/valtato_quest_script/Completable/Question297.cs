/*
 * Sets up a puzzle that clears once enough check targets enter the trigger of the single clear
 * target. Start freezes the check targets through StandStillObject and draws joint lines on those
 * that hang from a spring joint. It then registers one QuestionElement on the clear target with a
 * clear-count judge manager. CheckClear only reports m_GameClear.
 */
using UnityEngine;

public class Question297 : QuestionBase {

	private const string COLLISION = "Question297_Collision";

	public Question297() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		StandStillObject.InitAll(Tags.CHECK_TARGET);

		//---------- クリア判定 ----------//
		_judgeManager.SetClearCount(true);

		//ミッション条件オブジェクト取得
		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		//取得した条件データをループさせて、スプリングジョイントを持っていたらラインを表示
		for (int i = 0; i < _targets.Length; i++) {
			// Every check target needs a parent object, because the spring joint is looked up on
			// the parent, not on the target itself.
			if(_targets[i].transform.parent.gameObject.GetComponent<SpringJoint2D>() != null) {
				_targets[i].AddComponent<AnchoredJointLineRenderer>();
			}
		}
		//クリア判定オブジェクト取得
		GameObject _clear = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		//----- 条件判定 -----//
		QuestionElement _element = _clear.AddComponent<QuestionElement>();

		// The required count is the number of check targets found: with three tagged targets, all
		// three must enter.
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
	
	/*
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
