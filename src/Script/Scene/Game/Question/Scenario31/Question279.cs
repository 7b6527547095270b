/*
 * Gets a QuestionJudgeManager at start, passes it a trigger-enter type with a false flag, and
 * moves its text to a fixed position. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question279 : QuestionBase {

    const string COLLISION = "Question279_Collision";

    public Question279() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
        // The position is a fixed Vector3 with y at -4.56 and x and z at 0.
        judge_manager.SetTextPosition(new Vector3(0.0f, -4.56f, 0.0f));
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
