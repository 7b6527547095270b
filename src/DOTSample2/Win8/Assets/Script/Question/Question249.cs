/*
 * Clears when a contact with the clear target lasts through the whole count animation. Start
 * attaches the collision component to the clear target; StartCount and QuitCount, marked for
 * entering and leaving the hit area, start the count or set the reset key, and Update sets the
 * clear flag once layer 0 reaches END_ANIME_NAME while counting.
 */
using UnityEngine;
using System;

public class Question249 : QuestionBase
{

    private const string COLLISION = "Question249_Collision";
    private bool m_IsCount;

    protected override void Start()
    {
        base.Start();

        // コリジョン登録
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj.AddComponent(Type.GetType(COLLISION));
    }

    protected override void Update()
    {
        base.Update();

        if (m_IsCount)
        {
            // カウントアニメの終了を確認
            AnimatorStateInfo animeInfo = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);
            if (animeInfo.IsName(END_ANIME_NAME))
            {
                if (!m_GameClear)
                {
                    m_GameClear = true;
                }
            }
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    // 当たり判定対象に入ったときに呼ばれるメソッド
    public void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    // 当たり判定から出たときに呼ばれるメソッド
    public void QuitCount()
    {
        // Only a running count is stopped; a second call without a new start changes nothing.
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
