/*
 * Clears once no check_target reports Stay and the clear-count animation has reached
 * END_ANIME_NAME. Start attaches the COLLISION component to each target and tints it. Update then
 * runs in two phases. While m_ClearAnimation is false, any Stay holds the animator in reset;
 * otherwise the reset is released and the phase flips. In the second phase a new Stay drops back
 * to the first, and reaching the end state sets m_GameClear.
 */
using UnityEngine;

public class Question71 : QuestionBase
{
    private const string COLLISION = "Question71_Collision";
	
	private Question71_Collision[] m_QuestionScripts;
	/// <summary>
	/// True while the count animation is allowed to run. False makes the next Update check every
	/// contact again before releasing it.
	/// </summary>
	private bool m_ClearAnimation;
	
	// Use this for initialization
	protected override void Start () 
    {
        base.Start();

        GameObject[] targets = GameObject.FindGameObjectsWithTag("check_target");
		
		int count = targets.Length;
		
		m_QuestionScripts = new Question71_Collision[count];
		
		for(var i = 0; i< count;i++)
		{
			GameObject go = targets[i];
			m_QuestionScripts[i] = (Question71_Collision)go.AddComponent(System.Type.GetType(COLLISION));
			
			SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
            sp.color = m_Color;
		}
		
		m_ClearAnimation = false;
	}
	
	// Update is called once per frame
	protected override void Update ()
    {
        base.Update();
		if(!m_GameClear)
		{
			if(!m_ClearAnimation)
			{
				int _length = m_QuestionScripts.Length;
				for(var i = 0;i < _length;i++)
				{
					if(m_QuestionScripts[i].Stay)
					{
						m_ClearCountAnime.SetBool(INIT_KEY,false);
						m_ClearCountAnime.SetBool(RESET_KEY,true);	
						// Returning skips the rest of this frame's checks, so the animator stays
						// in reset while any target reports Stay.
						return;
					}
				}
				
				// Reached only when no script reports Stay this frame.
				m_ClearCountAnime.SetBool(RESET_KEY,false);
				m_ClearAnimation = true;
			}						
			else
			{
				int _length = m_QuestionScripts.Length;
				for(var i = 0;i < _length;i++)
				{
					if(m_QuestionScripts[i].Stay)
					{
						m_ClearAnimation = false;
						m_ClearCountAnime.SetBool(INIT_KEY,false);
						m_ClearCountAnime.SetBool(RESET_KEY,true);	
						return;
					}
				}
				
				// Reads layer 0 only.
				if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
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

        int length = m_QuestionScripts.Length;
        for (var i = 0; i < length; i++)
        {
            // Each collision script is reset, then the phase returns to the first, so Update
            // rechecks contacts before releasing the animation.
            m_QuestionScripts[i].Reset();
        }

        m_ClearAnimation = false;
    }
}
