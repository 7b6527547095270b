/*
 * Clears when the tracked object reaches the left edge of the field, and adds a joint line
 * renderer to the object of the element that SetCollisionToField returns.
 */
using UnityEngine;

public class Question309 : QuestionBase {

	private const string COLLISION = "Question309_Collision";

	public Question309() : base() { }

	protected override void Start() {
		base.Start();

		QuestionElement _element = QuestionJudgeManager.Create().SetCollisionToField(Tags.FIELD_LEFT);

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
	
	/*
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
