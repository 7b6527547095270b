/*
 * Creates a QuestionJudgeManager at start and gives it a trigger-enter collision type with a true
 * flag. CheckClear returns m_GameClear, and the other overrides forward to QuestionBase.
 */
using UnityEngine;

// Hinge

public class Question294 : QuestionBase {

    const string COLLISION = "Question294_Collision";

    public Question294() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
