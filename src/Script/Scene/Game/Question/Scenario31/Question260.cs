/*
 * Attaches a component to the scene object tagged clear_target at start, looking up its class by
 * the name in COLLISION. CheckClear reports m_GameClear, which the public GameClear method sets to
 * true.
 */
using System;
using UnityEngine;

// Anchored Joint Line 破線

public class Question260 : QuestionBase {

    const string COLLISION = "Question260_Collision";

    public Question260() {

    }

    protected override void Start() {
        base.Start();

        GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
        // Type.GetType resolves the class name at runtime, so renaming that class requires
        // changing the COLLISION string too.
        clear_target.AddComponent(Type.GetType(COLLISION));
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

    public void GameClear(GameObject _collider) {
        m_GameClear = true;
    }
}
