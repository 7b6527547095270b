/*
 * Attaches a collision component to the check area and clears once the inherited count animator
 * reaches its end state. TriggerEnter clears the init and reset flags to let the count run.
 * TriggerExit sets the reset flag again.
 */
using System;
using UnityEngine;

public class Question156 : QuestionBase
{
    private const string COLLISION = "Question156_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_area");
        checkTarget.AddComponent(Type.GetType(COLLISION));
    }

    protected override void Update()
    {
        base.Update();

        // This is checked every frame until the question is cleared, and the end-state test is
        // skipped after that.
        if (!m_GameClear)
        {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                m_GameClear = true;
            }
        }
    }

    // クリア判定
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    // 問題リセット
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    public void TriggerEnter()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
    public void TriggerExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
