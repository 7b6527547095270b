/*
 * Wires two judges. The check target (takumi) colliding with the right field tints whatever object
 * the clear action receives with m_Color. The clear target (ryuji) is triggered by the check
 * target. The check target is pushed with a force of (1000, 1300) at start. Reset delegates whiten
 * the right field, reset each quest item's wave animation and repeat the same push.
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question458 : QuestionBase
{
	/// <summary>
	/// 片方の人が全部持つ場合
	/// </summary>
	private const string COLLISION = "Question458_Collision";

	public Question458() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// クリア判定
		GameObject takumi = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		GameObject ryuji = GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET);

		QuestionElement fieldJudge = QuestionElement.Create(takumi, EventTarget.CollisionType.COLLISION_ENTER, false);
		fieldJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CHECK_TARGET, TagManager.FIELD_RIGHT);
		// The reset delegate below returns the object tagged FIELD_RIGHT to white.
		fieldJudge.AddOnClearAction(pObject => {
			pObject.SetColor(m_Color);
		});

		RegisterResetDelegate(() => {
			GameObject.FindGameObjectWithTag(TagManager.FIELD_RIGHT).SetColor(Color.white);
		});

		manager.AddElement(fieldJudge);

		QuestionElement clearJudge = QuestionElement.Create(ryuji, EventTarget.CollisionType.TRIGGER_ENTER, true);
		clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.CHECK_TARGET);
		manager.AddElement(clearJudge);

		// The same force is applied again in the reset delegate, so each attempt starts with an
		// identical push.
		takumi.GetRigidbody().AddForce(new Vector2(1000f, 1300f));
		#endregion
		RegisterResetDelegate(() => {
			foreach (var i in GameObject.FindGameObjectsWithTag(TagManager.QUEST_ITEM))
			{
				// Every quest item must carry AudienceWaveAnimation; GetComponent returns null
				// otherwise, and ResetAction would then throw.
				AudienceWaveAnimation anime = i.GetComponent<AudienceWaveAnimation>();
				anime.ResetAction();
			}
			takumi.GetRigidbody().AddForce(new Vector2(1000f, 1300f));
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
