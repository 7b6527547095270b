/*
 * Passes a trigger-enter type with a true flag to a new QuestionJudgeManager and stores the
 * returned element in a local. CheckClear returns m_GameClear, and the other overrides forward to
 * QuestionBase.
 */
using UnityEngine;

// 変化したら

public class Question287 : QuestionBase {

    const string COLLISION = "Question287_Collision";

    public Question287() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        QuestionElement clear = judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
