/*
 * Attaches the Question52_Collision component, found by its type name, to the "check_area" object,
 * and marks the question cleared once the clear-count animator reaches its end state. CheckStart
 * and CheckEnd drive that animator's flags, and a reset also resets the attached component.
 */
using UnityEngine;

public class Question52 : QuestionBase
{
    private const string COLLISION = "Question52_Collision";

    private Question52_Collision m_QuestionScript;

    protected override void Start()
    {
        base.Start();

        var checkArea = GameObject.FindGameObjectWithTag("check_area");


        m_QuestionScript 
            = (Question52_Collision)checkArea.AddComponent(System.Type.GetType(COLLISION));

        m_TextPos.x += 0.15f;
    }

    protected override void Update()
    {
        base.Update();

        if (m_GameClear == false)
        {
            // Layer 0 is polled every frame until the end state is reached; after that m_GameClear
            // is true and the check stops.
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
        m_QuestionScript.Reset();

    }

    public void CheckStart()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }


    public void CheckEnd()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
	
}
