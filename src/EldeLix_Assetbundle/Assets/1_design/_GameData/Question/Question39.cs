/*
 * Attaches the collision component named by COLLISION to the check_target and colors its sprite.
 * The question clears once the clear-count animation finishes while contact holds. ObjectEnter and
 * ObjectExit set the animator flags and m_ObjectHit, which Update reads.
 */
using System;
using UnityEngine;
using TalneLinCore;
using UnityEngine.SceneManagement;

public class Question39 : QuestionBase
{
    const string COLLISION = "Question39_Collision";
    bool m_ObjectHit;

    public Question39()
    {
    }

    protected override void Start()
    {
        base.Start();
        GameObject check = GameObject.FindGameObjectWithTag("check_target");
        check.AddComponent(Type.GetType(COLLISION));
        SpriteRenderer shpere = check.GetComponent<SpriteRenderer>();
        shpere.color = m_Color;
        m_ObjectHit = false;
    }
    protected override void Update()
    {
        base.Update();
        // Once m_GameClear is set, this check stops running, so leaving contact afterwards does
        // not undo the clear.
        if (!m_GameClear && m_ObjectHit)
        {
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

    public void ObjectEnter(GameObject _collider)
    {
        m_ObjectHit = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    public void ObjectExit(GameObject _collider)
    {
        m_ObjectHit = false;
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
