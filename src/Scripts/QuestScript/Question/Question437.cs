/*
 * Sets up a question cleared through the judge manager's collision check on trigger exit, passing
 * true as the second argument. The other overrides only call the base class.
 */
using UnityEngine;


public class Question437 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question437_Collision";


    protected override void Start() {

        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);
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
