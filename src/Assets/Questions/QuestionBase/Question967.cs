using UnityEngine;

public class Question967 : QuestionBase {
    private const string COLLISION = "Question967_Collision";

    public Question967() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();
        // The judge's text is moved to x 0, y -4.29 before any element is added.
        judge.SetTextPosition(new Vector2(0.0f, -4.29f));

        GameObject keepObject = GameObject.Find("KeepArea");
        QuestionElement element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_EXIT, true);
        judge.AddElement(element);
        judge.SetClearCount(true);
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
