/*
 * Runs the clear-count animation while the hero stays on the platform. EnterHero starts counting
 * and ExitHero stops it; each is guarded by m_IsCount, so repeated calls do nothing. Update sets
 * m_GameClear once counting is active and the animator's base layer is in END_ANIME_NAME.
 */
using UnityEngine;

/// <summary>
/// Question183
/// 
/// [遊び方]
/// 主人公が足場の上に行くとゴールが現れるのでその場で3秒待たずにたってクリアの問題
/// </summary>
public class Question183 : QuestionBase
{

    private const string COLLISION = "Question183_Collision";

    private bool m_IsCount;

	// Use this for initialization
    protected override void Start()
    {
        base.Start();
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Because m_IsCount is required, an animator left in the end state after the hero leaves
        // does not clear the question.
        if (m_IsCount) {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                if (false == m_GameClear) {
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

    public void EnterHero()
    {
        if (false == m_IsCount) {
            StartCount();
        }
    }

    public void ExitHero()
    {
        if (true == m_IsCount) {
            QuitCount();
        }
    }

    private void StartCount()
    {
        m_IsCount = true;
        // StartCount lowers both keys, but QuitCount raises only RESET_KEY, so INIT_KEY stays
        // false after the first start.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    private void QuitCount()
    {
        m_IsCount = false;

        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
