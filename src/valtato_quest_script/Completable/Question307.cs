/*
 * Clears the puzzle through the judge manager's collision check on trigger entry, passing false as
 * the second argument. Update, CheckClear and ResetQuestion only defer to the base class or report
 * m_GameClear.
 */
using UnityEngine;

public class Question307 : QuestionBase {

	private const string COLLISION = "Question307_Collision";

	public Question307() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		_judgeManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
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
