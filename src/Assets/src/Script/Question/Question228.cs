/*
 * Runs the clear countdown while StartCount has been called without a later QuitCount, with both
 * called from outside, and marks the question cleared once the countdown animation reaches its end
 * state. Start adds the collision component to the check target. The guard flag keeps repeated
 * calls from resetting the animator.
 */
using UnityEngine;

public class Question228 : QuestionBase {
	const string COLLISION = "Question228_Collision";
	
    bool m_IsCount = false;

	protected override void Start()
	{
		base.Start();

        var check_target = GameObject.FindGameObjectWithTag("check_target");
        check_target.AddComponent(System.Type.GetType(COLLISION));
    }
    
	protected override void Update()
	{
		base.Update();

        if(m_IsCount)
        {
            // Only layer 0 is checked, so the end state must be on the animator's base layer.
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                if(!m_GameClear)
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

    public void StartCount()
    {
        if(!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }
    
    public void QuitCount()
    {
        if(m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
