using System;
using UnityEngine;

public class Question29 : QuestionBase {

    const string COLLISION = "Question29_Collision";

    public Question29() {

    }

    protected override void Start() {
        base.Start();

        GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
        clear_target.AddComponent(Type.GetType(COLLISION));

        clear_target = GameObject.FindGameObjectWithTag("check_target");
        SpriteRenderer clear_target_sr = clear_target.GetComponent<SpriteRenderer>();
        clear_target_sr.color = m_Color;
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
