/*
 * Attaches a collision component to the check target and paints it with the inherited colour.
 * Clearing is recorded only by GameClear, and CheckClear then reports it.
 */
using System;
using UnityEngine;

public class Question132 : QuestionBase
{
	private const string COLLISION = "Question132_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        // 拡張用判定の初期化
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));

		SpriteRenderer sr = checkTarget.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
    }

    protected override void Update()
    {
        base.Update();
    }

    // クリア判定
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    // 問題リセット
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    // ゲームクリア
    public void GameClear(GameObject _collider)
    {
		// The collider must carry a SpriteRenderer. It takes the check target's colour and sorting
		// order 3, so it draws above lower-ordered sprites.
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
