/*
 * Freezes the quest items and the check targets, gives the first frozen check target m_Color as
 * its move color, and clears through the judge manager's collision check on trigger entry.
 */
using UnityEngine;

public class Question318 : QuestionBase {

	private const string COLLISION = "Question318_Collision";

	public Question318() : base() { }

	protected override void Start() {
		base.Start();

		StandStillObject.InitAll(Tags.QUEST_ITEM);
		// Indexing with [0] requires at least one check target in the scene.
		StandStillObject.InitAll(Tags.CHECK_TARGET)[0].moveColor = m_Color;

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
