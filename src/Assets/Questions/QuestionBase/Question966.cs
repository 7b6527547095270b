using UnityEngine;

public class Question966 : QuestionBase {
    private const string COLLISION = "Question966_Collision";

    public Question966() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        // GameObject.Find matches by name, so the scene's ball object must be named exactly Ball.
        GameObject ball = GameObject.Find("Ball");
        QuestionElement element = QuestionElement.Create(ball, EventTarget.CollisionType.TRIGGER_ENTER, true);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, ball.tag, "clear_target");

        judge.AddElement(element);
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
