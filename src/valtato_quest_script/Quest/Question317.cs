/*
 * Clears the puzzle when the judge manager's field collision check fires for the left edge of the
 * field. Update, CheckClear and ResetQuestion only defer to the base class or report m_GameClear.
 */
using UnityEngine;

public class Question317 : QuestionBase {

	private const string COLLISION = "Question317_Collision";

	public Question317() : base() { }

	protected override void Start() {
		base.Start();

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
