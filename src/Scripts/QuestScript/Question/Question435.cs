/*
 * Hands the clear condition to a judge manager set up with SetCollisionToField and the string
 * field_right. The other overrides only call the base class.
 */
using UnityEngine;


public class Question435 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question435_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionToField("field_right");
    }

    protected override void Update() {

        base.Update();
    }

    public override bool CheckClear() {

        // Returns the inherited flag unchanged and adds no condition of its own.
        return m_GameClear;
    }

    public override void ResetQuestion() {

        base.ResetQuestion();

    }
}
