/*
 * Starts a clear countdown while the connection check on the tagged quest item passes, and marks
 * the question cleared once the countdown animation reaches its end state. The collision component
 * is looked up once and cached in a static field. ResetQuestion sets a static reset flag, which
 * makes Update skip its checks until LateUpdate clears the flag at the end of that frame.
 */
using UnityEngine;

public class Question212 : QuestionBase {
	const string COLLISION = "Question212_Collision";
        
    public static bool IsResetFlag = false;
    bool m_IsCount = false;
    /// <summary>
    /// Lazily finds the component on the first object tagged quest_item; the cache is static, so
    /// every instance of this class shares it.
    /// </summary>
    static public Question212_Collision root
    {
        get
        {
            if(m_root == null)
            {
                var g = GameObject.FindWithTag("quest_item");
                m_root = g.GetComponent<Question212_Collision>();
            }
            return m_root;
        }
    }
    static Question212_Collision m_root;

	protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
	{
		base.Update();

        if(IsResetFlag)
        {
            return;
        }

        // Only changes of state drive the animator: StartCount runs when the connection appears,
        // and QuitCount runs when it is lost.
        if(root.IsConnect(root.id))
        {
            if(!m_IsCount)
            {
                StartCount();
            }
        }
        else
        {
            if(m_IsCount)
            {
                QuitCount();
            }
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
	
    void LateUpdate()
    {
        IsResetFlag = false;
    }

    public override bool CheckClear()
	{ 
		return m_GameClear;
	}

    public override void ResetQuestion()
    {
        IsResetFlag = true;
        base.ResetQuestion();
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
