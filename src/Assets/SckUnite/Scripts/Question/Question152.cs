/*
 * Colours the check target with the inherited colour and attaches a collision component to the
 * clear target. It marks the question cleared when GameClear is called.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question152 : QuestionBase
{
	private const string COLLISION = "Question152_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        // チェック用オブジェクトを取得して初期色を設定
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        SpriteRenderer sr = checkTarget.GetComponent<SpriteRenderer>();
        sr.color = m_Color;

        GameObject clearObject = GameObject.FindGameObjectWithTag("clear_target");
        clearObject.AddComponent(Type.GetType(COLLISION));
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    // ゲームクリア
    public void GameClear(GameObject _collider)
    {
		// The collider takes the check target's colour and sorting order 3, so it draws above
		// lower-ordered sprites in its layer.
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
