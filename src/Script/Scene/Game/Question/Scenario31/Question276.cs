/*
 * Runs StandStillObject.InitAll on check_target objects, then passes a trigger-enter type with a
 * false flag to a new QuestionJudgeManager. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question276 : QuestionBase {

    const string COLLISION = "Question276_Collision";

    public Question276() {

    }

    protected override void Start() {
        base.Start();

        StandStillObject.InitAll("check_target");
        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
        // SetTextPosition receives a fixed Vector3 with x at -3.2 and y and z at 0.
        judge_manager.SetTextPosition(new Vector3(-3.2f, 0.0f, 0.0f));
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
