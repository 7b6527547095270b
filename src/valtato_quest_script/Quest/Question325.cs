/*
 * Draws thin joint lines, of width 0.03, on every check target, and clears through the judge
 * manager's collision check on trigger exit.
 */
using UnityEngine;

public class Question325 : QuestionBase {

	private const string COLLISION = "Question325_Collision";

	public Question325() : base() { }

	protected override void Start() {
		base.Start();

		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		foreach(GameObject _target in _targets) {
			_target.AddComponent<AnchoredJointLineRenderer>().Width = 0.03f;
		}

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();
		// The count comes from a fresh tag search, which matches _targets when nothing changes in
		// between: three targets give a count of three.
		_judgeManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true, GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET).Length);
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
