/*
 * Releases every question_root body to physics, attaches a collision component to the check area,
 * and clears once the inherited count animator reaches its end state. TriggerEnter starts the
 * count by clearing the init and reset flags. TriggerExit sets the reset flag again.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question141 : QuestionBase
{
    private const string COLLISION = "Question141_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_area");
        checkTarget.AddComponent(Type.GetType(COLLISION));

        // Every object tagged question_root must have a Rigidbody2D. Each one is made
        // non-kinematic so gravity and collisions move it.
        GameObject[] objects = GameObject.FindGameObjectsWithTag("question_root");
        foreach(GameObject o in objects)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            body.isKinematic = false;
        }
    }

    protected override void Update()
    {
        base.Update();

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
