/*
 * Registers one tag-compared trigger-enter element for every object tagged as a clear target, each
 * matched against the check-target tag. It also turns on the clear-count flag. If there are no
 * clear targets, no element is added.
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question454 : QuestionBase
{
	/// <summary>
	/// 選んだ図形が全部同じ場合
	/// </summary>
	private const string COLLISION = "Question454_Collision";

	public Question454() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス
		manager.SetClearCount(true);											// クリア時、クリアアニメーションするかどうか


		// Each clear target gets its own element, and all of them go into the same manager.
		foreach (var i in GameObject.FindGameObjectsWithTag(TagManager.CLEAR_TARGET))
		{
			QuestionElement clearJudge = QuestionElement.Create(i, EventTarget.CollisionType.TRIGGER_ENTER, true);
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
