/*
 * Clears the question when every tagged ball reports itself in the cup and the cup reports
 * landing, held for the length of the clear countdown animation. Start finds the cup component and
 * adds a new collision component to each ball. Each Update checks the condition again and starts
 * or cancels the countdown. The guards inside StartCount and QuitCount stop the animator flags
 * from being set again on every frame.
 */
using UnityEngine;

public class Question215 : Question161 {
	const string COLLISION = "Question215_Collision";
	const int BALL_MAX = 22;

    bool m_IsCount = false;

    Question215_Collision m_Cup;
    Question215_Collision[] m_Balls;

	protected override void Start()
	{
		base.Start();

        var g = GameObject.FindGameObjectWithTag("clear_target");
        m_Cup = g.GetComponent<Question215_Collision>();
    
        var balls = GameObject.FindGameObjectsWithTag("check_target");

        m_Balls = new Question215_Collision[balls.Length];

        for(var i = 0; i < balls.Length; i++)
        {
            m_Balls[i] = balls[i].AddComponent<Question215_Collision>();
        }
    }

    protected override void Update()
	{
		base.Update();
                
        if(CheckStatus())
        {
            StartCount();
        }
        else
        {
            QuitCount();
        }

        if(m_IsCount)
        {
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

    public bool CheckStatus()
    {
        var check = 0;

        for (var i = 0; i < m_Balls.Length; i++)
        {
            if(m_Balls[i].isInCup)
            {
                check++;
            }
        }

        // The count must equal BALL_MAX exactly: with 22 balls in the cup and the cup landed this
        // is true, while 21 in the cup gives false even when landed.
        return (check == BALL_MAX) && m_Cup.isLandding;
    }

    void StartCount()
    {
        if(!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    void QuitCount()
    {
        if(m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
