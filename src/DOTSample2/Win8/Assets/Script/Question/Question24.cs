/*
 * Sets up a question cleared by a contact on the clear target: Start attaches the collision
 * component there, and GameClear recolors the touched sprite and sets the clear flag that
 * CheckClear returns.
 */
using UnityEngine;
using System;

public class Question24 : QuestionBase
{

    private const string COLLISION = "Question24_Collision";

    protected override void Start()
    {
        base.Start();

        // コリジョン登録
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj.AddComponent(Type.GetType(COLLISION));

        // ちょっと下の方に表示する
        m_TextPos.y -= 0.5f;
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


    // 当たり判定があったときに呼ばれるメソッド
    public void GameClear(GameObject _collider)
    {

        SpriteRenderer spRend = _collider.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;
        // 最前面
        spRend.sortingOrder = 3;
        m_GameClear = true;

    }
}
