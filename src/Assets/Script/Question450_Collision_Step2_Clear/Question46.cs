/*
 * At start, attaches the component whose class name is COLLISION to the check target and tints it
 * with m_Color. ColliderStay and ColliderExit drive the INIT_KEY and RESET_KEY bools of the
 * clear-count animator. Update sets m_GameClear once that animator's layer 0 reaches
 * END_ANIME_NAME.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question46 : QuestionBase
{
	/// <summary>
	/// かずを数えている
	/// </summary>
	private const string COLLISION = "Question46_Collision";

	public Question46() { }

	protected override void Start()
	{
		base.Start();

		// 判定に必要なスクリプトを登録
		GameObject check = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		// Type.GetType resolves the class from the string at run time, so a class with exactly
		// this name must exist.
		check.AddComponent(Type.GetType (COLLISION));

		// クエスチョンで使った色にオブジェクトを変化
		SpriteRenderer renderer = check.GetComponent<SpriteRenderer>();
		renderer.color = m_Color;

	}

	protected override void Update()
	{
		base.Update();

		// Checked only while the question is not cleared, so the flag is set once and then left
		// alone.
		if (!m_GameClear)
		{
			// クリアアニメーション終了
			if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
				m_GameClear = true;
			}
		}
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
	/// パーツがくっつけられたら数え始める
	/// </summary>
	public void ColliderStay()
	{
		// INIT_KEY is cleared here, and ColliderExit clears only RESET_KEY, so INIT_KEY stays
		// false after a release.
		m_ClearCountAnime.SetBool(INIT_KEY, false);
		m_ClearCountAnime.SetBool(RESET_KEY, true);
	}
	/// <summary>
	/// パーツが離されたら
	/// </summary>
	public void ColliderExit()
	{
		m_ClearCountAnime.SetBool(RESET_KEY, false);
	}
}
