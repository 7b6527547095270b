using UnityEngine;

public class Question961 : QuestionBase {
    private const string COLLISION = "Question961_Collision";

    public Question961() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        // The count is taken once at start, so check_target objects added later are not counted.
        int clearCount = GameObject.FindGameObjectsWithTag("check_target").Length;
        GameObject keepObject = GameObject.Find("KeepArea");
        QuestionElement element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_EXIT, true, clearCount);
 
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
