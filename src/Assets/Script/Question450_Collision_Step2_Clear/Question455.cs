/*
 * Clears the puzzle only when the checking object has touched both the left and right targets
 * before the center target's second callback fires, with the checker at height 2 or below. Start
 * attaches hit callbacks to the two parts and to the center. All of these callbacks share the
 * local touchedIds array and the flagIndex counter through closures.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question455 : QuestionBase
{
	/// <summary>
	/// ２つの面が中心を通る場合
	/// </summary>
	private const string COLLISION = "Question455_Collision";

	public Question455() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// Holds the instance IDs of touched parts, with -1 marking an empty slot. The duplicate
		// check below allows one entry per part, so flagIndex never passes 2.
		int[] touchedIds = new int[]{-1, -1};
		int lastHit = -1;
		int flagIndex = 0;
		
		GameObject[] parts = new GameObject[]{
			GameObject.FindGameObjectWithTag(TagManager.LEFT_CLEAR_TARGET),
			GameObject.FindGameObjectWithTag(TagManager.RIGHT_CLEAR_TARGET)
		};

		for (int i = 0, size = parts.Length; i < size; i++)
		{
			// 当たり判定の外側で当たったかどうかは分からないので、当たった判定で最後に当たったパーツを認識
			QuestionElement element = QuestionElement.Create(parts[i]);
			element.AllDeleteColliderEvents();
			// element is declared inside the loop, so each closure captures its own part.
			element.AddOnHitAction((Collider2D pCollider) => {
				int id = element.gameObject.GetInstanceID();
				if (pCollider.tag.Equals(TagManager.CHECK_TARGET)) {
					lastHit = id;
					if (Array.IndexOf(touchedIds, id) == -1) {
						touchedIds[flagIndex] = id;
						flagIndex++;
					}
				}
			});
		}

		QuestionElement centerClearJudge = QuestionElement.Create(GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET));
		centerClearJudge.AllDeleteColliderEvents();
		centerClearJudge.AddOnHitAction((Collider2D pCollider) => {
			// プレイヤーが試行錯誤する過程で誤作動しないように、バッファ
		}, (Collider2D pCollider) => {
			if (pCollider.tag.Equals(TagManager.CHECK_TARGET)) {
				// どちらかのパーツが足りなければリセット
				bool isParam1 = Array.IndexOf(touchedIds, parts[0].GetInstanceID()) != -1;
				bool isParam2 = Array.IndexOf(touchedIds, parts[1].GetInstanceID()) != -1;
				
				// Example: left is touched, then right, then the checker reaches the center at y
				// 1.5, so the puzzle clears. If only left was touched, the slots reset and both
				// parts must be touched again.
				if (isParam1 && isParam2 && pCollider.gameObject.transform.position.y <= 2f) {
					centerClearJudge.IsClear = true;
				} else {
					touchedIds[0] = -1;
					touchedIds[1] = -1;
					flagIndex    = 0;
				}
			}
		});

		manager.AddElement(centerClearJudge);

		#endregion
		// Clears the same shared touch state that a failed center check clears.
		RegisterResetDelegate(() => {
			touchedIds[0] = -1;
			touchedIds[1] = -1;
			flagIndex = 0;
		});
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
