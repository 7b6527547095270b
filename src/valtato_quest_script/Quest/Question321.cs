/*
 * Clears when the tracked object reaches the left edge of the field, and draws a thinner joint
 * line, of width 0.03, on the first object tagged as a quest item.
 */
using UnityEngine;

public class Question321 : QuestionBase {

	private const string COLLISION = "Question321_Collision";

	public Question321() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager.Create().SetCollisionToField(Tags.FIELD_LEFT);

		GameObject.FindGameObjectWithTag(Tags.QUEST_ITEM).AddComponent<AnchoredJointLineRenderer>().Width = 0.03f;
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
