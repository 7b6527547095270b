/*
 * Colours the check target with the inherited colour, attaches a collision component to the clear
 * target, and records clearing when GameClear is given a collider. The added component is kept so
 * ResetQuestion can reset it after the base reset.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question130 : QuestionBase
{
	private const string COLLISION = "Question130_Collision";

    private Question130_Collision m_QuestionScript = null;

    // 初期処理
    protected override void Start()
    {
        base.Start();

        // チェック用オブジェクトを取得して初期色を設定
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        SpriteRenderer sr = checkTarget.GetComponent<SpriteRenderer>();
        sr.color = m_Color;

        GameObject clearObject = GameObject.FindGameObjectWithTag("clear_target");
        // The component type is looked up from its name string, and the cast keeps a typed
        // reference for ResetQuestion.
        m_QuestionScript = clearObject.AddComponent(Type.GetType(COLLISION)) as Question130_Collision;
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

        m_QuestionScript.Reset();
    }

    // ゲームクリア
    public void GameClear(GameObject _collider)
    {
		// Repaints the given object in the check target's colour and draws it at sorting order 3,
		// above lower-ordered sprites in its layer.
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
