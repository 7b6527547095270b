/*
 * Lets the object holding the check target move under physics and clears once the inherited count
 * animator reaches its end state. ColliderStay holds the animator with its reset flag set while
 * contact is reported, and ColliderExit clears that flag so the count can run.
 */
using System;
using UnityEngine;

public class Question135 : QuestionBase
{
	private const string COLLISION = "Question135_Collision";

    // 初期処理
    protected override void Start()
    {
        base.Start();
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));

        // The Rigidbody2D sits on the check target's parent. Turning off kinematic mode hands its
        // motion to the physics engine.
        Rigidbody2D checkBody = checkTarget.transform.parent.gameObject.GetComponent<Rigidbody2D>();
        checkBody.isKinematic = false;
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

    public void ColliderStay()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
