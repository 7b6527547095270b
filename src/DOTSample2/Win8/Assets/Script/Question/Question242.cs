/*
 * Clears when three distinct ids are counted as hits, after three distinct ids have first been
 * released, and the count animation then runs to its end. ReleaseCount collects ids until the
 * third opens the m_Release gate; CountUp and CountDown then track which ids hit, starting the
 * count at exactly three and stopping it otherwise. Update sets the clear flag once the animator
 * reaches END_ANIME_NAME while counting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question242 : QuestionBase
{
    private const string COLLISION = "Question242_Collision";

    private int m_Counter;
    private bool m_IsCount;
    private bool m_Release;
    private int m_ReleaseCoutner;
    private List<int> m_ReleaseList;
    private List<int> m_HitList;

    protected override void Start()
    {
        base.Start();

        // コリジョン登録
        GameObject obj = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj.AddComponent(Type.GetType(COLLISION));

        foreach (GameObject data in GameObject.FindGameObjectsWithTag(TAG_COLLISION))
        {
            // Each tagged object's parent body is made dynamic so it moves under physics.
            Rigidbody2D body = data.transform.parent.gameObject.GetComponent<Rigidbody2D>();
            body.isKinematic = false;
        }

        m_ReleaseList = new List<int>();
        m_HitList = new List<int>();
    }

    protected override void Update()
    {
        base.Update();

        if (m_IsCount)
        {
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
        m_Counter = 0;
        m_Release = false;
        m_ReleaseCoutner = 0;
        m_ReleaseList.Clear();
        m_HitList.Clear();
        base.ResetQuestion();
    }

    public void CountUp(int _id)
    {

        if (!m_Release)
            return;

        // An id already in m_HitList is ignored, so repeated calls for one part do not raise the
        // counter.
        if (m_HitList.IndexOf(_id) > -1)
            return;


        m_Counter++;
        m_HitList.Add(_id);

        if (m_Counter == 3)
        {
            StartCount();
        }
    }

    public void CountDown(int _id)
    {
        if (!m_Release)
            return;

        if (m_HitList.IndexOf(_id) == -1)
            return;

        m_Counter--;
        m_HitList.Remove(_id);
        // Dropping from 3 to 2 stops the count and sets the reset key.
        if (m_Counter != 3)
        {
            QuitCount();
        }
    }

    public void ReleaseCount(int _id)
    {
        if (m_Release)
            return;

        if (m_ReleaseList.IndexOf(_id) > -1)
        {
            return;
        }

        m_ReleaseCoutner++;
        m_ReleaseList.Add(_id);
        // Hits are ignored until the third distinct id arrives here; after that, further calls
        // return at once.
        if (m_ReleaseCoutner == 3)
        {
            m_Release = true;
        }
    }

    // パーツ接触時
    public void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    public void QuitCount()
    {
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
