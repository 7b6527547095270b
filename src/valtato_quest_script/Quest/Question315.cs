/*
 * Clears based on trigger exits. One element on the clear target counts the check targets that
 * leave its trigger, and it is judged in clear-count mode.
 */
using UnityEngine;

public class Question315 : QuestionBase {

	private const string COLLISION = "Question315_Collision";

	public Question315() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();
		_judgeManager.SetClearCount(true);

		//----- クリアオブジェクト取得 -----//
		GameObject _clear = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		//----- 条件判定 -----//
		QuestionElement _element = _clear.AddComponent<QuestionElement>();

		// The required count is the number of check targets present when Start runs: two targets
		// means two exits. Targets tagged later are not counted.
		_element.Init(EventTarget.CollisionType.TRIGGER_EXIT, true, GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET).Length);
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
