/*
 * Gets a QuestionJudgeManager at start and passes it a trigger-enter collision type with a false
 * flag. CheckClear returns m_GameClear, and the other overrides just call the base.
 */
using UnityEngine;

// 変化したら

public class Question288 : QuestionBase {

    const string COLLISION = "Question288_Collision";

    public Question288() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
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
