/*
 * Configures a new QuestionJudgeManager for trigger-enter collisions with a false flag. It
 * attaches a clear action to the returned element and sets the text colour to black and the text
 * position to a fixed offset. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question280 : QuestionBase {

    const string COLLISION = "Question280_Collision";

    public Question280() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false)
            .AddOnClearAction((GameObject pObject) => {
                Debug.Log(pObject.GetRigidbody());
                // Once the element clears, making the body returned by GetRigidbody kinematic
                // keeps physics forces from moving it further.
                pObject.GetRigidbody().isKinematic = true;
            });

        judge_manager.SetTextColor(Color.black);
        judge_manager.SetTextPosition(new Vector3(-3.28f, 0.0f, 0.0f));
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
