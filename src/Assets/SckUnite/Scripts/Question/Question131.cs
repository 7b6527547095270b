/*
 * Attaches a collision component, found by its type name, to the object tagged clear_target. The
 * clear flag is set once GameClear is called with a collider.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question131 : QuestionBase
{
	private const string COLLISION = "Question131_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject realSck = GameObject.FindGameObjectWithTag("clear_target");
        realSck.AddComponent(Type.GetType(COLLISION));

        Vector3 pos = m_TextPos;
        pos.y -= 0.5f;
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
		// The collider must carry a SpriteRenderer. It takes the inherited colour and sorting
		// order 3 before the question is marked cleared.
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
