/*
 * Gets a QuestionJudgeManager from Create at start and passes it a trigger-enter collision type
 * with a true flag. CheckClear returns m_GameClear, and the other overrides just call the base
 * class.
 */
using UnityEngine;

// Anchored Joint Line 破線

public class Question261 : QuestionBase {

    const string COLLISION = "Question261_Collision";

    public Question261() {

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
