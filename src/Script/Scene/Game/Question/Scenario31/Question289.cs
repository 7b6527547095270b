/*
 * Gets a QuestionJudgeManager at start and gives it field_left through SetCollisionToField.
 * CheckClear returns m_GameClear, and the other overrides just call QuestionBase.
 */
using UnityEngine;

// Hinge

public class Question289 : QuestionBase {

    const string COLLISION = "Question289_Collision";

    public Question289() {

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
