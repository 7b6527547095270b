/*
 * Clears through the judge manager's collision check on trigger entry, and adds a joint line
 * renderer to the check target.
 */
using UnityEngine;

public class Question300 : QuestionBase {

	private const string COLLISION = "Question300_Collision";


	public Question300() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager;

		_judgeManager = QuestionJudgeManager.Create();

		_judgeManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
		
		// FindGameObjectWithTag returns a single match, so only one CHECK_TARGET object gets a
		// line.
		GameObject _target = GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET);

		_target.AddComponent<AnchoredJointLineRenderer>();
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
