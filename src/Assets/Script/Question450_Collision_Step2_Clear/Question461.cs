/*
 * Disables the bottom field's collider for as long as this question is active and re-enables it in
 * OnDisable. It registers a trigger-exit clear check with the manager. On devices whose language
 * is not "ja_JP", the parts_minna_kinoko_moji object is moved to (999, 999).
 */
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question461 : QuestionBase
{
	/// <summary>
	/// つかれたら勝手にとれる
	/// </summary>
	private const string COLLISION = "Question461_Collision";

	/// <summary>
	/// Kept so that OnDisable can re-enable the same collider that Start turned off.
	/// </summary>
	private GameObject _fieldBottom;

	public Question461() { }

	protected override void Start()
	{
		base.Start();

		// 床のコライダーを無効にする
		_fieldBottom = GameObject.FindGameObjectWithTag(TagManager.FIELD_BOTTOM);
		_fieldBottom.GetComponent<Collider2D>().enabled = false;

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		// クリア判定
		manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);

		// The object is moved far away instead of being destroyed, so it stays in the scene.
		if (SystemLanguageManager.GetDeviceLanguage() != "ja_JP") {// 言語に合わせて消すー
			GameObject.Find("parts_minna_kinoko_moji").transform.position = new Vector2(999f, 999f);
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

	/// <summary>
	/// Relies on _fieldBottom having been set in Start.
	/// </summary>
	void OnDisable()
	{
		_fieldBottom.GetComponent<Collider2D>().enabled = true;
	}
}
