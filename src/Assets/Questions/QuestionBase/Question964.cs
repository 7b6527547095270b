using UnityEngine;

public class Question964 : QuestionBase {
    private const string COLLISION = "Question964_Collision";

    public Question964() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        GameObject keepObject = GameObject.Find("KeepArea");
        QuestionElement element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_EXIT, true);
        // The comparison is given KeepArea's own tag and the string check_target. Create is called
        // here without the count argument that Question961 supplies.
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, keepObject.tag, "check_target");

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
