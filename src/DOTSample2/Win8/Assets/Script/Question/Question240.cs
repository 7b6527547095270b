/*
 * Clears once every check_target part's parent rotation passes the 5-degree test and stays so
 * until the count animation ends. Each Update checks every part, then starts or stops the count,
 * and sets the clear flag when the animator reaches END_ANIME_NAME while counting.
 */
using UnityEngine;

public class Question240 : QuestionBase
{

    private const string COLLISION = "Question240_Collision";

    private GameObject[] m_Parts;
    private bool m_IsCount;

    protected override void Start()
    {
        base.Start();
        m_Parts = GameObject.FindGameObjectsWithTag("check_target");
    }

    protected override void Update()
    {

        base.Update();

        int target = 0;
        float angle = 0;
        for (int index = 0; index < m_Parts.Length; index++)
        {
            // A parts_nobi piece turned to 90 degrees or more is measured from 180 instead, so one
            // at 178 becomes 2 before ExtendUtil.CorrectRotation sees it.
            angle = m_Parts[index].transform.parent.localEulerAngles.z;
            if (m_Parts[index].gameObject.name.Equals("parts_nobi") && angle >= 90)
            {
                angle = Mathf.Abs(angle - 180);
            }
            if (ExtendUtil.CorrectRotation(angle) <= 5)
            {
                target++;
            }
        }

        // With no tagged parts, 0 equals 0 and the count starts at once.
        if (target == m_Parts.Length)
        {
            StartCount();
        }
        else
        {
            QuitCount();
        }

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
        // The guard keeps the animator parameters from being set again on every frame while all
        // parts pass.
        if (!m_IsCount)
        {
            m_IsCount = true;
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
