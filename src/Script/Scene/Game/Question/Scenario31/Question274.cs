using UnityEngine;

/// <summary>
/// Passes a trigger-enter collision type with a false flag to a newly created QuestionJudgeManager.
/// It then adds an AnchoredJointLineRenderer to the object tagged check_target. CheckClear returns
/// m_GameClear.
/// </summary>
public class Question274 : QuestionBase {

    const string COLLISION = "Question274_Collision";

    public Question274() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);

        // The check_target object must exist, or FindGameObjectWithTag returns null and
        // AddComponent throws.
        GameObject check = GameObject.FindGameObjectWithTag("check_target");
        check.AddComponent<AnchoredJointLineRenderer>();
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
