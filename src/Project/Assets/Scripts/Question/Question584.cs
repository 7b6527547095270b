/*
 * Creates a judge manager and hands it the field name field_left through SetCollisionToField.
 * Update and ResetQuestion only call the base, and CheckClear returns m_GameClear unchanged.
 */
using UnityEngine;

public class Question584 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question584_Collision";
	//===================================================

	public Question584() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _manager= QuestionJudgeManager.Create();

		_manager.SetCollisionToField("field_left");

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
