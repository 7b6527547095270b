/*
 * Sets up a question that clears when the rabbit touches its target, unless it has fallen first.
 * Start attaches the same collision component to the tagged collision object and to the quest_item
 * object, and that component calls GameClear or GameOver. Once GameOver runs, m_ClearEnable blocks
 * any later clear until ResetQuestion turns it back on.
 */
using UnityEngine;
using System;

public class Question239 : QuestionBase
{

    private const string COLLISION = "Question239_Collision";
    /// <summary>
    /// False after the rabbit has fallen; GameClear returns at once while it is false.
    /// </summary>
    private bool m_ClearEnable = true;
    /// <summary>
    /// Set only by GameOver, so ResetQuestion can turn the fallen rabbit white again.
    /// </summary>
    private SpriteRenderer m_RabitSprite;

    protected override void Start()
    {
        base.Start();

        // 接触判定用のSKryptコンポーネント
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        obj.AddComponent(Type.GetType(COLLISION));

        // 落下判定用のSKryptコンポーネント
        obj = GameObject.FindGameObjectWithTag("quest_item");
        obj.AddComponent(Type.GetType(COLLISION));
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
        m_ClearEnable = true;
        if (m_RabitSprite != null)
        {
            m_RabitSprite.color = Color.white;
        }
        base.ResetQuestion();
    }

    // Skryptで呼ばれるメソッド
    public void GameClear(GameObject _collider)
    {
        // 外から判定させないようにする
        if (!m_ClearEnable) return;

        // 兎をクリアカラーにして最前面へ
        SpriteRenderer spRend = _collider.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;
        spRend.sortingOrder = 3;
        m_GameClear = true;
    }

    // Skryptで呼ばれるメソッド
    public void GameOver(GameObject _obj)
    {
        // 兎を落下判定カラーにする
        m_RabitSprite = _obj.GetComponent<SpriteRenderer>();
        m_RabitSprite.color = m_Color;

        // クリアを不可能にする
        m_ClearEnable = false;
    }
}
