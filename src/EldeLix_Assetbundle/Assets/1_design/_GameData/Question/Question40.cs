/*
 * Attaches the collision component named by COLLISION to the check_target and colors it, then
 * clears once the clear-count animator reaches END_ANIME_NAME. ColliderStay and ColliderExit only
 * set animator flags, and Update checks the animation state alone.
 */
using System;
using UnityEngine;
using TalneLinCore;
using UnityEngine.SceneManagement;

public class Question40 : QuestionBase
{
    const string COLLISION = "Question40_Collision";

    public Question40()
    {
    }

    protected override void Start()
    {
        base.Start();
        GameObject check = GameObject.FindGameObjectWithTag("check_target");
        check.AddComponent(Type.GetType(COLLISION));
        SpriteRenderer shpere = check.GetComponent<SpriteRenderer>();
        shpere.color = m_Color;

    }
    protected override void Update()
    {
        base.Update();
        if (!m_GameClear)
        {
            // Once m_GameClear is set, the state is no longer checked, so later animator changes
            // cannot undo the clear.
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
    }

    public void ColliderStay()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY,true);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
