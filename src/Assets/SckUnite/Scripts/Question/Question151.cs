/*
 * Clears when every check target's collision component reports OutBall and that state holds until
 * the inherited count animator ends. Start adds one component per check_target object and releases
 * question_root bodies to physics. Update waits out a settle period, then restarts the count
 * whenever any target is not out.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question151 : QuestionBase
{
	private const string COLLISION = "Question151_Collision";

    private Question151_Collision[] m_QuestionScripts = null;
    private bool m_StartAnimation = false;

    /// <summary>
    /// Counts Update calls since Start or the last reset.
    /// </summary>
    private int m_Wait = 0;

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject[] checkTarget = GameObject.FindGameObjectsWithTag("check_target");
        int max = checkTarget.Length;
        m_QuestionScripts = new Question151_Collision[max];

        for (int i = 0; i < max; ++i)
        {
            m_QuestionScripts[i] = checkTarget[i].AddComponent(Type.GetType(COLLISION)) as Question151_Collision;
        }
        m_StartAnimation = false;

        GameObject[] rootObject = GameObject.FindGameObjectsWithTag("question_root");
        foreach (GameObject o in rootObject)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            body.isKinematic = false;
        }

        m_Wait = 0;
    }

    protected override void Update()
    {
        base.Update();

        ++m_Wait;

        // Calls 1 to 30 return early, so checks begin on the 31st Update after Start or a reset.
        if (m_Wait <= 30)
        {
            return;
        }

        int max = m_QuestionScripts.Length;
        // With no check targets the loop does nothing, and the all-out branch runs at once.
        for (int i = 0; i < max; ++i)
        {
            if (!m_QuestionScripts[i].OutBall)
            {
                m_ClearCountAnime.SetBool(RESET_KEY, true);
                m_StartAnimation = false;
                return;
            }
        }

        // The first frame with all targets out clears both flags to start the count. Later frames
        // only wait for its end state.
        if (!m_StartAnimation)
        {
            m_StartAnimation = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
        else if (!m_GameClear)
        {
            // 条件が合致したので継続時間後にクリアさせる
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                m_GameClear = true;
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

        m_Wait = 0;

        int max = m_QuestionScripts.Length;
        for (int i = 0; i < max; ++i)
        {
            m_QuestionScripts[i].Reset();
        }

        m_StartAnimation = false;
    }
}
