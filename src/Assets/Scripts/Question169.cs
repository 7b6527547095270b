/*
 * Tracks a ball count passed in through RenewBallCount. In LateUpdate it starts the clear-count
 * animation when the count reaches zero and stops it when the count rises again. Update sets
 * m_GameClear once counting is active and the animator has reached END_ANIME_NAME, so the count
 * must stay at zero until that animation ends.
 */
using UnityEngine;

/// <summary>
/// Question169
/// 
/// [遊び方]
/// たくさんのボールを謎の球体の中に入れていすべてなくなったらクリアの問題
/// </summary>
public class Question169 : QuestionBase
{

    private const string COLLISION = "Question169_Collision";

    private bool m_IsCount;
    private int m_BallCount = 25;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (m_IsCount) {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                if(false == m_GameClear) {
                    m_GameClear = true;
                }
            }
        }
    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update in the frame, so it acts on the latest count set
        // during those Updates. The m_IsCount checks make each change fire once: a count of 0
        // starts counting one time, and any positive count after that stops it once.
        if (0 == m_BallCount && false == m_IsCount) {
            StartCount();
        } else if (0 < m_BallCount && m_IsCount) {
            QuitCount();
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

    public void RenewBallCount(int count)
    {
        m_BallCount = count;
    }

    private void StartCount()
    {
        m_IsCount = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    private void QuitCount()
    {
        m_IsCount = false;

        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
