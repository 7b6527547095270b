/*
 * Attaches a collision component to the check target and reports clear once GameClear has been
 * called.
 */
using System;
using UnityEngine;

public class Question136 : QuestionBase
{
	private const string COLLISION = "Question136_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));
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
		// Gives the collider's sprite the inherited colour and sorting order 3, then sets the flag
		// that CheckClear returns.
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
