/*
 * Skeleton question with no judging of its own: Start and Update only run the base class, and
 * CheckClear reports m_GameClear, which nothing in this class sets, so clearing depends on
 * QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 模範解答作成のための骨組み
/// </summary>
public class Question581 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question581_Collision";
	//===================================================

	public Question581() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();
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
