/*
 * Creates a judge manager and requests its collision clear check on trigger exit, with the second
 * argument true, without keeping the returned element. Update and ResetQuestion only call the
 * base, and CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question593 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question593_Collision";
	//===================================================

	public Question593() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);

    }

	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
	}

	/// <summary>
	/// クリア判定をここで記述
	/// </summary>
	/// <returns>もし、クリアならばtrue</returns>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// クエスチョンリセット
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
