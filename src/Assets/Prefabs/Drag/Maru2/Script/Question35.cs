/*
 * Attaches Question35_Collision to the check_target object, tints it with m_Color, and drives the
 * clear-count animator. ColliderStay clears the init key and sets the reset key, and ColliderExit
 * clears the reset key again. Update sets m_GameClear once layer 0 of that animator is in the
 * END_ANIME_NAME state.
 */
using UnityEngine;
using System;

public class Question35 : QuestionBase
{
    private const string COLLISION = "Question35_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start(); 
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));

        SpriteRenderer _renderer = checkTarget.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;
	}
	
	// Update is called once per frame
	protected override void Update () 
    {
        base.Update();

        // Once m_GameClear is true the animator is no longer polled here, so the flag stays set
        // until something else resets it.
        if (!m_GameClear)
        {
            var current = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);
            if (current.IsName(END_ANIME_NAME)) m_GameClear = true;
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
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
