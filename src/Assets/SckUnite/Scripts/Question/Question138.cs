/*
 * Attaches a collision component to the check target and clears after contact has been held until
 * the inherited count animator ends. ObjectEnter starts the count by clearing both animator flags.
 * ObjectExit sets only the reset flag and leaves the init flag as it was.
 */
using System;
using UnityEngine;

public class Question138 : QuestionBase
{
	private const string COLLISION = "Question138_Collision";

    private bool m_ObjectHit = false;

    // 初期処理
    protected override void Start()
    {
        base.Start();

        // 拡張用判定の初期化
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));
    }

    protected override void Update()
    {
        base.Update();

        // This is skipped once the question is cleared. Otherwise clearing needs contact still
        // held and the animator in its end state, so a later exit does not undo it.
        if (!m_GameClear && m_ObjectHit)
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

    public void ObjectEnter(GameObject _collider)
    {
        m_ObjectHit = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
    public void ObjectExit(GameObject _collider)
    {
        m_ObjectHit = false;
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
