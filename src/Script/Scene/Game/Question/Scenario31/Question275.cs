/*
 * Gets a QuestionJudgeManager at start and gives it a trigger-exit collision type with a true
 * flag. CheckClear returns m_GameClear, and the other overrides defer to QuestionBase.
 */
using UnityEngine;

public class Question275 : QuestionBase {

    const string COLLISION = "Question275_Collision";

    public Question275() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);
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
