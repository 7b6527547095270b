/*
 * Creates a QuestionJudgeManager at start and hands it field_left via SetCollisionToField.
 * CheckClear returns m_GameClear, and the other overrides defer to QuestionBase.
 */
using UnityEngine;

// 変化したら

public class Question291 : QuestionBase {

    const string COLLISION = "Question291_Collision";

    public Question291() {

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
