/*
 * Creates a QuestionJudgeManager at start and passes field_left to SetCollisionToField. CheckClear
 * returns m_GameClear, and the other overrides just call the base.
 */
using UnityEngine;

// Hinge

public class Question293 : QuestionBase {

    const string COLLISION = "Question293_Collision";

    public Question293() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionToField("field_left");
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
