/*
 * Creates a judge manager and registers a single trigger-enter clear check with the flag true and
 * no count argument. CheckClear returns m_GameClear.
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question462 : QuestionBase
{
	/// <summary>
	/// 頑張って足して一箇所にまとめることはできる
	/// </summary>
	private const string COLLISION = "Question462_Collision";

	public Question462() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// クリア判定
		manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);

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
