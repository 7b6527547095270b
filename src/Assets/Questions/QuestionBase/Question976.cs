using UnityEngine;

public class Question976 : QuestionBase {
    private const string COLLISION = "Question976_Collision";

    public Question976() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        // BlockBottom is found once at Start and captured by the lambda, so the callback recolours
        // that same object rather than looking it up again.
        GameObject blockObject = GameObject.Find("BlockBottom");
        GameObject keepObject = GameObject.Find("BottomCollider");

        QuestionElement element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_ENTER, true, 4);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, keepObject.tag, "check_target");
        judge.AddElement(element);
        judge.RegisterOnGameClearDelegate(() => {
            blockObject.SetColor(new Color(1, 0, 1));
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
