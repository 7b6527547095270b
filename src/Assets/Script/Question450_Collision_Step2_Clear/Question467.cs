/*
 * Pairs objects by name: "collider0" with "collider1", and "collider2" with "collider3". Each pair
 * gets one trigger-enter element in a manager with the clear-count flag on. The first pair's
 * element is set clear at once, and a reset delegate sets it clear again.
 */
using UnityEngine;

// ゲーム開始と同時に処理
public class Question467 : QuestionBase
{
	/// <summary>
	/// 左のつの完成形が的山からランダム
	/// </summary>
	private const string COLLISION = "Question467_Collision";

	public Question467() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス
		manager.SetClearCount(true);

		// i takes the values 0 and 2 only. GameObject.Find returns null for a missing name, and
		// item.name would then throw.
		for (int i = 0; i < 4; i+=2)
		{
			var item  = GameObject.Find("collider" + i);
			var item2 = GameObject.Find("collider" + (i + 1));

			QuestionElement judge = QuestionElement.Create(item, EventTarget.CollisionType.TRIGGER_ENTER, true);
			judge.SetCompareAttribute(QuestionElement.CompareType.NAME, item.name, item2.name);
			manager.AddElement(judge);
			if (i == 0) {
				judge.IsClear = true;
				// judge is declared inside the loop, so the delegate captures the element from the
				// first iteration.
				RegisterResetDelegate(() => {
					judge.IsClear = true;
				});
			}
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
