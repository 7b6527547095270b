/*
 * Clears when every quest item is touching the check target and the clear target is triggered by
 * the left check target. The check element counts quest items that touch it, capped at the number
 * of items, and is clear only when the count equals that number. A quest item leaving lowers the
 * count and marks the element not clear.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question460 : QuestionBase
{
	/// <summary>
	/// ジャンプで上から落ちたら判定
	/// </summary>
	private const string COLLISION = "Question460_Collision";

	public Question460() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス
		manager.SetClearCount(true);											// クリア時、クリアアニメーションするかどうか

		GameObject[] contents = GameObject.FindGameObjectsWithTag(TagManager.QUEST_ITEM);
		GameObject check = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		GameObject clear = GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET);

		// Created with the object alone; its collider events are cleared next and replaced by the
		// counting handlers.
		QuestionElement checkElement = QuestionElement.Create(check);
		checkElement.AllDeleteColliderEvents();
		checkElement.SetDafaultClearState(true);
		int contentCounter = 0;
		checkElement.AddOnHitAction((Collider2D pCollider) => {
			if (pCollider.gameObject.tag.Equals(TagManager.QUEST_ITEM))
			{
				// With 3 quest items, enters bring the count to 1, 2 and then 3, which makes
				// IsClear true. A further enter stays at 3 because of Min, and an exit then drops
				// it to 2 and sets IsClear false.
				contentCounter = Mathf.Min(contents.Length, contentCounter + 1);
				checkElement.IsClear = (contentCounter == contents.Length);
			}
		}, (Collider2D pCollider) => {
			if (pCollider.gameObject.tag.Equals(TagManager.QUEST_ITEM))
			{
				contentCounter--;
				checkElement.IsClear = false;
			}
		});
		manager.AddElement(checkElement);

		QuestionElement clearJudge = QuestionElement.Create(clear, EventTarget.CollisionType.TRIGGER_ENTER, true);
		clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.LEFT_CHECK_TARGET);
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
