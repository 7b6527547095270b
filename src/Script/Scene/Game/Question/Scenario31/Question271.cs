/*
 * Gets a QuestionJudgeManager at start and hands it a trigger-enter collision type with a true
 * flag. CheckClear returns m_GameClear, and the other overrides just forward to QuestionBase.
 */
using UnityEngine;

public class Question271 : QuestionBase {

    const string COLLISION = "Question271_Collision";

    public Question271() {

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
