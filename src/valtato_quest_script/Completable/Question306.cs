/*
 * Clears the puzzle when the judge manager's field collision check fires for the left edge of the
 * field. Update, CheckClear and ResetQuestion only defer to the base class or report m_GameClear.
 */
using UnityEngine;

public class Question306 : QuestionBase {

	private const string COLLISION = "Question306_Collision";

	public Question306() : base() { }

	protected override void Start() {
		base.Start();

		//---------- クリア判定 ----------//
		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		_judgeManager.SetCollisionToField(Tags.FIELD_LEFT);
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
