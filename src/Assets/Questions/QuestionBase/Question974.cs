/*
 * Builds a judge with one element that watches the "Goal" object for trigger-enter events. Unlike
 * the KeepArea questions, no clear count is set.
 */
using UnityEngine;

public class Question974 : QuestionBase {
    private const string COLLISION = "Question974_Collision";

    public Question974() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        GameObject goal = GameObject.Find("Goal");
        QuestionElement element = QuestionElement.Create(goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        // The goal's own tag is passed as the value compared against "check_target".
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, goal.tag, "check_target");

        judge.AddElement(element);
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        // Nothing in this class assigns m_GameClear.
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }
}
