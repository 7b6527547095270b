/*
 * Gives every clear_target object a trigger-enter QuestionElement with a true flag that compares
 * the clear_target and check_target tags. Each element is registered with a single
 * QuestionJudgeManager. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question286 : QuestionBase {

    const string COLLISION = "Question286_Collision";

    public Question286() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        GameObject[] clears = GameObject.FindGameObjectsWithTag("clear_target");
        // With no clear_target objects nothing is registered. With several, each gets its own
        // element.
        foreach(var v in clears) {
            QuestionElement element = v.AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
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
