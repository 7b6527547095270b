/*
 * Makes every question_root body dynamic and attaches a Question80_Collision to the check_area,
 * then sets m_GameClear once the clear-count animator reaches END_ANIME_NAME. CheckStart and
 * CheckEnd toggle the animator's RESET_KEY and INIT_KEY bools. ResetQuestion resets the attached
 * collision script as well as the base state.
 */
using System;
using UnityEngine;

public class Question80 : QuestionBase {
    private const string COLLISION = "Question80_Collision";
    private Question80_Collision m_QuestionScript;

    protected override void Start() {
        base.Start();

        GameObject[] root = GameObject.FindGameObjectsWithTag("question_root");
        int len = root.Length;
        for(int i=0; i<len; ++i) {
            Rigidbody2D rigid = root[i].GetComponent<Rigidbody2D>();
            rigid.isKinematic = false;
        }

        GameObject target = GameObject.FindGameObjectWithTag("check_area");
        // The field is kept so ResetQuestion can call Reset on this exact component.
        m_QuestionScript = target.AddComponent(System.Type.GetType(COLLISION)) as Question80_Collision;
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
        m_QuestionScript.Reset();
    }

    public void CheckStart() {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    public void CheckEnd() {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
