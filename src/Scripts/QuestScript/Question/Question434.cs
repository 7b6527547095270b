/*
 * Sets up a question whose clear check goes through a judge manager on trigger entry. It also
 * attaches an AnchoredJointLineRenderer to the object tagged check_target. The other overrides
 * only call the base class.
 */
using UnityEngine;

public class Question434 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question434_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);

        GameObject _target = GameObject.FindGameObjectWithTag("check_target");
        // FindGameObjectWithTag returns null when no object has the tag, so the scene needs a
        // check_target object or AddComponent throws.
        _target.AddComponent<AnchoredJointLineRenderer>();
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
