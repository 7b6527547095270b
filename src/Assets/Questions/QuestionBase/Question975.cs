/*
 * Builds a judge with one element that watches the "KeepArea" object for trigger-enter events,
 * with the judge's clear count turned on.
 */
using UnityEngine;

public class Question975 : QuestionBase {
    private const string COLLISION = "Question975_Collision";

    public Question975() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        GameObject keepArea = GameObject.Find("KeepArea");
        QuestionElement element = QuestionElement.Create(keepArea, EventTarget.CollisionType.TRIGGER_ENTER, true);
        // KeepArea's own tag is passed as the value compared against "check_target".
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, keepArea.tag, "check_target");
        judge.AddElement(element);
        judge.SetClearCount(true);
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
