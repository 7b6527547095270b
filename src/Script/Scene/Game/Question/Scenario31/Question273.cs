/*
 * Gives every clear_target object a trigger-enter QuestionElement that compares the clear_target
 * and check_target tags, and registers it with one QuestionJudgeManager. Clearing an element hides
 * its own sprite, and resetting shows it again. A single check_target object also gets an
 * AnchoredJointLineRenderer.
 */
using UnityEngine;

public class Question273 : QuestionBase {

    const string COLLISION = "Question273_Collision";

    public Question273() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        GameObject[] clears = GameObject.FindGameObjectsWithTag("clear_target");
        for (int i = 0; i < clears.Length; ++i) {
            // check_element is declared inside the loop body, so each clear and reset closure
            // affects its own target.
            QuestionElement check_element = clears[i].AddComponent<QuestionElement>();
            check_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);
            check_element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
            check_element.AddOnClearAction((GameObject pObject) => {
                // The action ignores pObject and only turns off the renderer. The target's
                // collider stays enabled.
                check_element.GetComponent<SpriteRenderer>().enabled = false;
            });
            check_element.AddOnResetAction((int pValue) => {
                check_element.GetComponent<SpriteRenderer>().enabled = true;
            });
            judge_manager.AddElement(check_element);
        }

        // FindGameObjectWithTag returns a single object, so only one check_target gets the line
        // renderer even when several exist.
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
