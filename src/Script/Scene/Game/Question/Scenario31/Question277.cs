/*
 * Enables the clear count on a new QuestionJudgeManager. It then attaches a trigger-exit
 * QuestionElement with a true flag to the clear_target object. That element compares the
 * clear_target and check_target tags.
 */
using UnityEngine;

public class Question277 : QuestionBase {

    const string COLLISION = "Question277_Collision";

    public Question277() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetClearCount(true);

        GameObject clear = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement element = clear.AddComponent<QuestionElement>();
        // Init gets two arguments here. Question290 builds the same setup but passes the number of
        // check_target objects as a third.
        element.Init(EventTarget.CollisionType.TRIGGER_EXIT, true);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
        judge_manager.AddElement(element);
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
