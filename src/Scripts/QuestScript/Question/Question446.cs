/*
 * Sets up a question cleared by the judge manager's collision check on trigger entry, passing true
 * as the second argument. The other overrides only call the base class.
 */
using UnityEngine;

public class Question446 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question446_Collision";


    protected override void Start() {

        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
