/*
 * Tracks whether the ball is out through BallOut and BallIn, which are called from outside, and
 * runs the clear countdown while the ball stays out. Start tints the check target and adds its
 * collision component. Update turns changes in the flag into StartCount or QuitCount and sets the
 * clear flag once the countdown animation reaches its end state.
 */
using UnityEngine;

public class Question230 : QuestionBase {
    const string COLLISION = "Question230_Collision";
    
    bool m_IsBallOut = false;
    bool m_IsCount = false;

    protected override void Start()
    {
        base.Start();

        var check_target = GameObject.FindGameObjectWithTag("check_target");
        check_target.AddComponent(System.Type.GetType(COLLISION));
        
        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
    }

    protected override void Update()
    {
        base.Update();

        // Only changes act: if the ball goes out and comes back before the end state, QuitCount
        // sets the reset flag, and the next exit starts the countdown again.
        if(m_IsBallOut && !m_IsCount)
        {
            StartCount();
        }
        else if(!m_IsBallOut && m_IsCount)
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

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    public void BallOut()
    {
        m_IsBallOut = true;
    }

    public void BallIn()
    {
        m_IsBallOut = false;
    }
    
    void StartCount()
    {
        m_IsCount = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    void QuitCount()
    {
        m_IsCount = false;
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
