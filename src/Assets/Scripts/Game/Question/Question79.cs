/*
 * Adds a Question79_Collision to the check_target and sets m_GameClear once the clear-count
 * animator reaches END_ANIME_NAME. ClearAnimeStart and ClearAnimeEnd drive that animator through
 * RESET_KEY and INIT_KEY, and m_AnimeStart lets each act only once per start/end pair.
 */
using System;
using UnityEngine;

public class Question79 : QuestionBase {
    private const string COLLISION = "Question79_Collision";
    private bool m_AnimeStart;

    protected override void Start() {
        base.Start();
        GameObject target = GameObject.FindGameObjectWithTag("check_target");
        target.AddComponent(System.Type.GetType(COLLISION));
        m_AnimeStart = false;
    }

    protected override void Update() {
        base.Update();

        if(!m_GameClear) {
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
        // After a reset the flag is true, so ClearAnimeStart is ignored until ClearAnimeEnd has
        // run once and cleared it.
        m_AnimeStart = true;
    }

    public void ClearAnimeStart() {
        if(m_AnimeStart)
            return;
        m_ClearCountAnime.SetBool(RESET_KEY, false);
        m_AnimeStart = true;    
    }

    public void ClearAnimeEnd() {
        if(!m_AnimeStart)
            return;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
        m_AnimeStart = false;
    }
}
