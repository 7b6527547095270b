/*
 * Makes the question_root body dynamic, attaches a Question78_Collision to every check_target, and
 * sets m_GameClear once all of them report a hit. ResetQuestion resets each attached collision
 * script along with the base state.
 */
using System;
using UnityEngine;

public class Question78 : QuestionBase {
    private const string COLLISION = "Question78_Collision";
    private Question78_Collision[] m_QuestionScripts;

    protected override void Start() {
        base.Start();
        GameObject root = GameObject.FindGameObjectWithTag("question_root");
        Rigidbody2D rigid = root.GetComponent<Rigidbody2D>();
        rigid.isKinematic = false;

        GameObject[] target = GameObject.FindGameObjectsWithTag("check_target");
        int len = target.Length;
        m_QuestionScripts = new Question78_Collision[len];
        for(int i=0; i<len; ++i) {
            // The component type is looked up from its name string at runtime, and the as-cast
            // keeps the array typed for the IsHit and Reset calls.
            m_QuestionScripts[i] = target[i].AddComponent(System.Type.GetType(COLLISION)) as Question78_Collision;
        }
    }

    protected override void Update() {
        base.Update();

        // Any target not yet hit returns before m_GameClear is set, so clearing needs every one of
        // them; with no check_target objects the loop is empty and the question clears on the
        // first Update.
        int count = m_QuestionScripts.Length;
        for(int i=0; i<count; ++i) {
            if(!m_QuestionScripts[i].IsHit()) {
                return;
            }
        }
        m_GameClear = true;
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
        int count = m_QuestionScripts.Length;
        for(int i=0; i<count; ++i) {
            m_QuestionScripts[i].Reset();
        }
    }
}
