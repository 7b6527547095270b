/*
 * Turns check targets into StandStillObjects and discards the returned array. Each target gets a
 * line renderer when its rigidbody's object has an AnchoredJoint2D. It also gets a trigger element
 * against the clear target that recolours the element's own object with m_Color when cleared.
 */
using UnityEngine;

// ゲーム開始と同時に処理
public class Question468 : QuestionBase
{
	/// <summary>
	/// 行列で色が変化しない
	/// </summary>
	private const string COLLISION = "Question468_Collision";

	public Question468() { }

	protected override void Start()
	{
		base.Start();

		StandStillObject.InitAll(TagManager.CHECK_TARGET);

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		GameObject[] targets = GameObject.FindGameObjectsWithTag(TagManager.CHECK_TARGET);
		for (int i = 0, size = targets.Length; i < size; i++)
		{
			GameObject target = targets[i].GetRigidbody().gameObject;
			if (target.GetComponent<AnchoredJoint2D>() != null) {
				// The joint is looked up on the rigidbody's object, but the renderer is added to
				// targets[i] itself.
				targets[i].AddComponent<AnchoredJointLineRenderer>();
			}
			QuestionElement element = QuestionElement.Create(targets[i], EventTarget.CollisionType.TRIGGER_ENTER, false);
			element.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CHECK_TARGET, TagManager.CLEAR_TARGET);
			element.AddOnClearAction(pObject => {
				// Colours element.gameObject, captured for each iteration, rather than the pObject
				// argument.
				element.gameObject.SetColor(m_Color);
			});
			manager.AddElement(element);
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
