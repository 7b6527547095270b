/*
 * Attaches a collision component to the check target and colours the target with the inherited
 * colour. It keeps the component so ResetQuestion can reset it after the base reset.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question147 : QuestionBase
{
	private const string COLLISION = "Question147_Collision";

    private Question147_Collision m_Collision;

    // 初期処理
    protected override void Start()
    {
        base.Start();

        // チェック用オブジェクトを取得して初期色を設定
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");

        m_Collision = checkTarget.AddComponent(Type.GetType(COLLISION)) as Question147_Collision;

        SpriteRenderer sr = checkTarget.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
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

        // Start must have run first, since m_Collision is assigned only there.
        m_Collision.Reset();
    }
}
