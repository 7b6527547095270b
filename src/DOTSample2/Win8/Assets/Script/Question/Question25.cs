/*
 * Sets up a question cleared by a contact on the tagged collision object. Start attaches the
 * collision component there and tints that sprite with m_Color; GameClear tints the touched
 * sprite, sets its sorting order to 3 and sets the clear flag.
 */
using UnityEngine;
using System;

public class Question25 : QuestionBase
{

    private const string COLLISION = "Question25_Collision";

    protected override void Start()
    {
        base.Start();
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        obj.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer spRend = obj.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;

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
