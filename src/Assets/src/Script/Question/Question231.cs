/*
 * Runs the clear countdown between a CheckIn call and a CheckOut call, both made from outside, and
 * sets the clear flag once the countdown animation reaches its end state. Start only tints the
 * check target; no collision component is added here.
 */
using UnityEngine;

public class Question231 : QuestionBase {
    bool m_IsCount = false;

    protected override void Start()
	{
		base.Start();
        
        var check_target = GameObject.FindGameObjectWithTag("check_target");
        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
    }
	
	protected override void Update()
	{
		base.Update();
        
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

    /// <summary>
    /// The guard makes repeated CheckIn calls harmless, so the animator flags are cleared only on
    /// the first entry.
    /// </summary>
    public void CheckIn()
    {
        if(!m_IsCount)
        {
            StartCount();
        }
    }

    public void CheckOut()
    {
        if(m_IsCount)
        {
            QuitCount();
        }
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
