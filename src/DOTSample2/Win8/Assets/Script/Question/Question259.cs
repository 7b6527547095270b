/*
 * Sets up a question cleared by a contact on the clear target: Start tints the tagged collision
 * object with m_Color and attaches the collision component to the clear target, and GameClear
 * tints the touched sprite, puts it at sorting order 3 and sets the clear flag.
 */
using UnityEngine;
using System;

public class Question259 : QuestionBase
{

    private const string COLLISION = "Question259_Collision";

    protected override void Start()
    {
        base.Start();
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        SpriteRenderer spRend = obj.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;
        GameObject clearObject = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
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

    // 皿をクリアカラーにして最前面にする
    public void GameClear(GameObject _collider)
    {
        SpriteRenderer spRend = _collider.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;
        // 最前面へ
        spRend.sortingOrder = 3;
        m_GameClear = true;

    }
}
