/*
 * Adds a component named by COLLISION to every check_target object at start and tints each
 * object's sprite with m_Color. It keeps the added components, cast to Question28_Collision, in
 * m_QuestionScript. ResetQuestion runs the base reset and then calls Reset on each stored
 * component.
 */
using System;
using UnityEngine;

public class Question28 : QuestionBase {

    const string COLLISION = "Question28_Collision";

    private Question28_Collision[] m_QuestionScript;

    public Question28() {

    }

    protected override void Start() {
        base.Start();

        GameObject[] check_targets = GameObject.FindGameObjectsWithTag("check_target");
        int check_targets_length = check_targets.Length;
        // The array size matches the number of check_target objects found at start. Three objects,
        // for example, give three slots.
        m_QuestionScript = new Question28_Collision[check_targets_length];
        for (int i = 0; i < check_targets_length; ++i) {
            // The as cast yields null if the added component is not a Question28_Collision, and
            // the loop in ResetQuestion would then throw on that slot.
            m_QuestionScript[i] = check_targets[i].AddComponent(Type.GetType(COLLISION)) as Question28_Collision;
            SpriteRenderer check_target_sr = check_targets[i].GetComponent<SpriteRenderer>();
            check_target_sr.color = m_Color;
        }
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();

        // m_QuestionScript is only filled in Start, so calling ResetQuestion before Start would
        // find it null.
        for (int i = 0, length = m_QuestionScript.Length; i < length; ++i) {
            m_QuestionScript[i].Reset();
        }
    }
}
