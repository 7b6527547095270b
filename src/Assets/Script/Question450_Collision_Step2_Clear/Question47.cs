/*
 * At start, attaches the component whose class name is COLLISION to the check target and tints it
 * with m_Color. GameClear is public; it tints the object it is given, raises its sorting order and
 * sets m_GameClear.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question47 : QuestionBase
{
	/// <summary>
	/// 判定しながら当ててしまう場合
	/// </summary>
	private const string COLLISION = "Question47_Collision";
	
	public Question47() { }
	
	protected override void Start()
	{
		base.Start();
		
		// 判定に必要なスクリプトを登録
		GameObject check = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		check.AddComponent(Type.GetType (COLLISION));
		
		// クエスチョンで使った色にオブジェクトを変化
		SpriteRenderer renderer = check.GetComponent<SpriteRenderer>();
		renderer.color = m_Color;
		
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

	public void GameClear(GameObject _collider)
	{
		// クエスチョンで使った色にオブジェクトを変化
		SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
		renderer.color = m_Color;
		// Sorting order 3 draws the object above renderers with a lower order in the same sorting
		// layer.
		renderer.sortingOrder = 3;
		m_GameClear = true;
	}
}
