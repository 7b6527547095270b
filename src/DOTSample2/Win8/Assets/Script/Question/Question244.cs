/*
 * Clears when a contact on the tagged collision object lasts through the whole count animation.
 * Start attaches the collision component; StartCount and QuitCount, marked for part contact and
 * its end, start the count or set the reset key, and Update sets the clear flag once layer 0
 * reaches END_ANIME_NAME while counting.
 */
using UnityEngine;

public class Question244 : QuestionBase
{

    private const string COLLISION = "Question244_Collision";
    private bool m_IsCount;

    protected override void Start()
    {
        base.Start();

        // コリジョン登録
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        obj.AddComponent(System.Type.GetType(COLLISION));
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

    // パーツ接触時
    public void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            // Both keys are cleared so neither the init nor the reset parameter stays true while
            // counting.
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    // パーツ接触解除時
    public void QuitCount()
    {
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
