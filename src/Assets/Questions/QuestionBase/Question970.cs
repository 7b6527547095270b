using UnityEngine;

public class Question970 : QuestionBase {
    private const string COLLISION = "Question970_Collision";

    public Question970() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        GameObject ball = GameObject.Find("Ball");
        QuestionElement element = QuestionElement.Create(ball, EventTarget.CollisionType.TRIGGER_ENTER, true);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, ball.tag, "clear_target");

        judge.AddElement(element);

        judge.RegisterOnGameClearDelegate(() => {
            // The field_left object is looked up when the callback runs, not at Start, and new
            // Color(1, 0, 1) is magenta.
            GameObject leftObject = GameObject.FindWithTag("field_left");
            leftObject.SetColor(new Color(1, 0, 1));
        });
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
