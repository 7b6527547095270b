/*
 * Makes the clear target (kuma) the only element that needs a real trigger. Every quest item gets
 * an element that starts clear and is compared against the clear target. The kuma element is
 * compared with the check-target tag and is created with the number of check-target objects as an
 * extra argument.
 */
using UnityEngine;

// ゲーム開始と同時に処理
public class Question459 : QuestionBase
{
	/// <summary>
	/// 誰でもないパーツにも無制限にくっつけてしまう場合
	/// </summary>
	private const string COLLISION = "Question459_Collision";

	public Question459() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		GameObject[] parts = GameObject.FindGameObjectsWithTag(TagManager.QUEST_ITEM);
		GameObject[] targets = GameObject.FindGameObjectsWithTag(TagManager.CHECK_TARGET);
		GameObject kuma = GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET);

		for (int i = 0, size = parts.Length; i < size; i++)
		{
			// パーツには最初からクリアした状態にしとく = コライダーで判定しなくていい状態
			QuestionElement partsElement = QuestionElement.Create(parts[i], EventTarget.CollisionType.TRIGGER_ENTER, true);
			// Set before the compare attribute and before the element is added to the manager.
			partsElement.SetDafaultClearState(true);
			partsElement.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.QUEST_ITEM, TagManager.CLEAR_TARGET);
			manager.AddElement(partsElement);
		}

		// For example, with three objects tagged as check targets, 3 is passed as the fourth
		// argument.
		QuestionElement clearJudge = QuestionElement.Create(kuma, EventTarget.CollisionType.TRIGGER_ENTER, true, targets.Length);
		clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.CHECK_TARGET);
		manager.AddElement(clearJudge);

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
