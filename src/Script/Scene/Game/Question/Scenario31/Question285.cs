/*
 * Builds a two-entry array of the clear_target and check_target objects. Only the first entry gets
 * an AnchoredJointLineRenderer. Both entries get a collision-enter QuestionElement that compares
 * their own tag with field_bottom, registered with one QuestionJudgeManager.
 */
using UnityEngine;

// 変化したら

public class Question285 : QuestionBase {

    const string COLLISION = "Question285_Collision";

    public Question285() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        // Each lookup returns null if its tag is missing from the scene, and the later
        // AddComponent calls would throw on that entry.
        GameObject[] checks = {
            GameObject.FindGameObjectWithTag("clear_target"),
            GameObject.FindGameObjectWithTag("check_target")
        };

        checks[0].AddComponent<AnchoredJointLineRenderer>();
        for (int i = 0; i < checks.Length; ++i) {

            QuestionElement element = checks[i].AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
            // checks[i].tag passes each object's own tag, clear_target at index 0 and check_target
            // at index 1, so one loop body serves both.
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, checks[i].tag, "field_bottom");            
            judge_manager.AddElement(element);
        }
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
