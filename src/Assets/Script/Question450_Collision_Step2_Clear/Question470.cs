/*
 * Switches gravity to zero through the singleton manager and then runs the base start. It
 * registers one trigger-enter element on the clear target, compared with untagged objects, and
 * moves TextArea to (-3.23, 0, 0).
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question470 : QuestionBase
{
	/// <summary>
	/// パーツは動かせる
	/// </summary>
	private const string COLLISION = "Question470_Collision";

	public Question470() { }

	protected override void Start()
	{
		// Placed before base.Start(), so the base start already runs with zero gravity.
		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		QuestionElement clearJudge = QuestionElement.Create(GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET), EventTarget.CollisionType.TRIGGER_ENTER, false);
		// The counterpart tag is UNTAGGED, so the matching objects are those without a tag.
		clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.UNTAGGED);
		manager.AddElement(clearJudge);

		GameObject.Find("TextArea").transform.position = new Vector3(-3.23f, 0f, 0f);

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
