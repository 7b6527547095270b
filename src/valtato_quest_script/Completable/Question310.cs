/*
 * Requires a check target to enter the trigger of each clear target, with one QuestionElement per
 * clear target registered in the judge manager. The quest items are frozen through
 * StandStillObject after the elements are set up.
 */
using UnityEngine;

public class Question310 : QuestionBase {

	private const string COLLISION = "Question310_Collision";

	public Question310() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- クリアオブジェクトに QuestionElement を追加 -----//
		GameObject[] _clear = GameObject.FindGameObjectsWithTag(Tags.CLEAR_TARGET);
		// With no clear targets in the scene the loop adds nothing, so the judge manager gets no
		// elements.
		for (int i = 0; i < _clear.Length; i++) {
			QuestionElement _element = _clear[i].AddComponent<QuestionElement>();

			_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CLEAR_TARGET, Tags.CHECK_TARGET);

			_judgeManager.AddElement(_element);
		}

		//----- 動かない物体設定 -----//
		StandStillObject.InitAll(Tags.QUEST_ITEM);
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
