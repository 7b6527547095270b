/*
 * Adds the component class named by COLLISION to the clear_target object and tints the
 * check_target sprite with m_Color at start; CheckClear returns m_GameClear.
 */
using System;
using UnityEngine;

public class Question29 : QuestionBase {

    const string COLLISION = "Question29_Collision";

    public Question29() {

    }

    protected override void Start() {
        base.Start();

        GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
        // Type.GetType returns null when no class has this name, so the named component class must
        // exist.
        clear_target.AddComponent(Type.GetType(COLLISION));

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        SpriteRenderer checkTargetRenderer = checkTarget.GetComponent<SpriteRenderer>();
        checkTargetRenderer.color = m_Color;
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }
}
