/*
 * Creates a judge manager at start and hands it a trigger-enter clear check, together with the
 * number of objects tagged as check targets. CheckClear only reports m_GameClear, which this class
 * never sets itself.
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question452 : QuestionBase
{
	/// <summary>
	/// 面積を等分すると、体積も同じになる
	/// </summary>
	private const string COLLISION = "Question452_Collision";

	public Question452() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// If the scene has no check targets, the count passed below is zero.
		GameObject[] targets = GameObject.FindGameObjectsWithTag(TagManager.CHECK_TARGET);

		manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, targets.Length);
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
