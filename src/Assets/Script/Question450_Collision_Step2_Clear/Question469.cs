/*
 * Gives the judge manager a collision rule that joins the first active object tagged CHECK_TARGET
 * with the CHECK_TARGET and FIELD_BOTTOM tags, on trigger enter. The other overrides only call the
 * base class.
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question469 : QuestionBase
{
	/// <summary>
	/// 作って勝手に壊れる
	/// 
	/// 特殊ギミックで、効果で合致することの効果を保存する
	/// </summary>
	private const string COLLISION = "Question469_Collision";

	public Question469() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// クリア判定
		manager.SetCollision(GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET), EventTarget.CollisionType.TRIGGER_ENTER, true, TagManager.CHECK_TARGET, TagManager.FIELD_BOTTOM);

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
