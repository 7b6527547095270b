/*
 * Creates a QuestionJudgeManager and sets up a collision check against field_right. An
 * AnchoredJointLineRenderer is added to the GameObject of the returned element. The element's
 * clear action recolours the sprite of the object passed in with m_Color.
 */
using UnityEngine;

public class Question272 : QuestionBase {

    const string COLLISION = "Question272_Collision";

    public Question272() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        // SetCollisionToField returns the QuestionElement used in the next steps. Both the
        // renderer and the clear action hang off it.
        QuestionElement check_element = judge_manager.SetCollisionToField("field_right");
        check_element.gameObject.AddComponent<AnchoredJointLineRenderer>();

        check_element.AddOnClearAction((GameObject pObject) => {
            var sr = pObject.GetComponent<SpriteRenderer>();
            sr.color = m_Color;
        });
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
