/*
 * Registers a trigger-enter clear check with the flag false. It also adds an
 * AnchoredJointLineRenderer to the parent of the object tagged as the check target.
 */
using UnityEngine;

// ゲーム開始と同時に処理
public class Question474 : QuestionBase
{
	/// <summary>
	/// 合わせて１つの物しか持てない
	/// </summary>
	private const string COLLISION = "Question474_Collision";

	public Question474() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
		
		GameObject check = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		// The check target must have a parent transform; the renderer goes on the parent, not on
		// the check target itself.
		check.transform.parent.gameObject.AddComponent<AnchoredJointLineRenderer>();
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
