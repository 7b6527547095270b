using UnityEngine;

public class Question968 : QuestionBase {
    private const string COLLISION = "Question968_Collision";

    public Question968() { }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        // The loop index builds each name and picks each setup. Index 0 watches trigger exit,
        // while index 1 watches trigger enter and starts out in the cleared state through
        // SetDafaultClearState(true).
        for (int i = 0; i < 2; i++) {
            GameObject keepObject = GameObject.Find("KeepArea_" + i);
            QuestionElement element = null;
            if (i == 0) {
                element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_EXIT, true);
            }
            else {
                element = QuestionElement.Create(keepObject, EventTarget.CollisionType.TRIGGER_ENTER, true);
                element.SetDafaultClearState(true);
            }

            judge.AddElement(element);
        }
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
