/*
 * Attaches a QuestionElement to the clear_target object at start, configures it for trigger-enter
 * collisions and registers it with a QuestionJudgeManager. CheckClear returns m_GameClear.
 */
using UnityEngine;

public class Question269 : QuestionBase {

    const string COLLISION = "Question269_Collision";

    public Question269() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        // clear
        GameObject clear = GameObject.FindGameObjectWithTag("clear_target");
        // The scene must contain an active clear_target object, because FindGameObjectWithTag
        // returns null otherwise and AddComponent would throw.
        QuestionElement check = clear.AddComponent<QuestionElement>();
        // Init receives the trigger-enter type, a true flag and the number 10 before the element
        // is registered.
        check.Init(EventTarget.CollisionType.TRIGGER_ENTER, true, 10);
        judge_manager.AddElement(check);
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
