/*
 * Gives a trigger-enter type with a false flag to a new QuestionJudgeManager, then adds an
 * AnchoredJointLineRenderer to the check_target object. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question278 : QuestionBase {

    const string COLLISION = "Question278_Collision";

    public Question278() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
        // The local named clear holds the object tagged check_target, not clear_target.
        GameObject clear = GameObject.FindGameObjectWithTag("check_target");
        clear.AddComponent<AnchoredJointLineRenderer>();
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
