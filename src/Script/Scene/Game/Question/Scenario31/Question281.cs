/*
 * Sets up a QuestionJudgeManager collision check against field_bottom and adds an
 * AnchoredJointLineRenderer to the GameObject of the returned element. CheckClear returns
 * m_GameClear.
 */
using UnityEngine;

public class Question281 : QuestionBase {

    const string COLLISION = "Question281_Collision";

    public Question281() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        QuestionElement check_element = judge_manager.SetCollisionToField("field_bottom");
        check_element.gameObject.AddComponent<AnchoredJointLineRenderer>();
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
