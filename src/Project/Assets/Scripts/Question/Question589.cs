/*
 * Creates a judge manager and asks it for a collision clear check on trigger exit, with the second
 * argument true; the returned element is not kept. Update and ResetQuestion only call the base.
 */
using UnityEngine;

/// <summary>
/// 模範解答作成のための骨組み
/// </summary>
public class Question589 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question589_Collision";
	//===================================================

	public Question589() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();
		QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT,true);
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
