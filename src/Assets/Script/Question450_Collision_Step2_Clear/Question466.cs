/*
 * Registers one trigger-enter element for every clear-target object. Each is compared with the
 * check-target tag and created with a count argument of 1.
 */
using UnityEngine;

// ゲーム開始と同時に処理
public class Question466 : QuestionBase
{
	/// <summary>
	/// 部分にチェック判定が無い
	/// </summary>
	private const string COLLISION = "Question466_Collision";

	public Question466() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// クリア判定
		GameObject[] clears = GameObject.FindGameObjectsWithTag(TagManager.CLEAR_TARGET);
		for (int i = 0, size = clears.Length; i < size; i++)
		{
			// The same count of 1 is passed for every clear target, whatever the number of check
			// targets.
			QuestionElement clearJudge = QuestionElement.Create(clears[i], EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
			clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.CHECK_TARGET);
			manager.AddElement(clearJudge);
		}

		#endregion
	}

	protected override void Update()
	{
		base.Update();
	}

	// ゲームクリア判定
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	// リセットボタン押された時の初期化
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

}
