/*
 * Attaches a Question81_Collision to the check_target, tints its sprite with m_Color, and sets
 * m_GameClear once the clear-count animator reaches END_ANIME_NAME. ColliderStay sets RESET_KEY
 * true with INIT_KEY false, and ColliderExit sets RESET_KEY back to false, so the animator state
 * follows those two calls.
 */
using System;
using UnityEngine;

public class Question81 : QuestionBase {
    private const string COLLISION = "Question81_Collision";

    protected override void Start() {
        base.Start();

        GameObject target = GameObject.FindGameObjectWithTag("check_target");
        target.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
    }

    protected override void Update() {
        base.Update();

        if(!m_GameClear) {
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    public void ColliderStay() {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit() {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
