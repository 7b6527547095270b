/*
 * Freezes the quest items, clears when the tracked object hits the bottom edge of the field, and
 * draws a joint line on that object.
 */
using UnityEngine;

public class Question302 : QuestionBase {

	private const string COLLISION = "Question302_Collision";


	public Question302() : base() { } 

	protected override void Start() {
		base.Start();

		StandStillObject.InitAll(Tags.QUEST_ITEM);

		// SetCollisionToField returns the element it creates, and the line renderer goes on that
		// element's gameObject.
		QuestionElement _element = QuestionJudgeManager.Create().SetCollisionToField(Tags.FIELD_BOTTOM);

		_element.gameObject.AddComponent<AnchoredJointLineRenderer>();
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
