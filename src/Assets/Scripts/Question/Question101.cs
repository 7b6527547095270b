/*
 * Clears once every clear_target object reports a hit. Start attaches a Question101_Collision
 * component to each such object, Update checks them every frame, and ResetQuestion resets each one
 * after the base reset.
 */
using UnityEngine;

// ボタンを押してクリアする
public class Question101 : QuestionBase
{
    private const string COLLISION = "Question101_Collision";

    private Question101_Collision[] m_QuestionScripts;

    protected override void Start()
    {
        base.Start();

        GameObject[] colliders = GameObject.FindGameObjectsWithTag("clear_target");

        int arrayNumber = colliders.Length;
        m_QuestionScripts = new Question101_Collision[arrayNumber];

        for (int i = 0; i < arrayNumber; i++)
        {
            // The component type is resolved from the COLLISION string, so the constant must match
            // the class name.
            m_QuestionScripts[i] = (Question101_Collision)colliders[i].AddComponent(System.Type.GetType(COLLISION));
        }
    }

    protected override void Update()
    {
        base.Update();
        int buttonNum = m_QuestionScripts.Length;

        for (int i = 0; i < buttonNum; i++)
        {
            // Any button not yet hit ends this frame's check. With no clear_target objects the
            // loop is empty, and the flag is set on the first Update.
            if (!m_QuestionScripts[i].IsHit()) return;
        }

        m_GameClear = true;
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();

        int buttonNum = m_QuestionScripts.Length;

        for (int i = 0; i < buttonNum; i++)
        {
            m_QuestionScripts[i].Reset();
        }
    }
}
