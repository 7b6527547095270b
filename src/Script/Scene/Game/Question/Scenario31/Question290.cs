/*
 * Enables the clear count on a new QuestionJudgeManager and attaches a trigger-exit
 * QuestionElement with a true flag to clear_target. The element compares the clear_target and
 * check_target tags and receives the number of check_target objects.
 */
using UnityEngine;

public class Question290 : QuestionBase {

    const string COLLISION = "Question290_Collision";

    public Question290() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetClearCount(true);

        GameObject clear = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement element = clear.AddComponent<QuestionElement>();
        // The count is taken once at start. Three check_target objects in the scene pass 3, and
        // objects added later do not change it.
        element.Init(EventTarget.CollisionType.TRIGGER_EXIT, true, GameObject.FindGameObjectsWithTag("check_target").Length);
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
