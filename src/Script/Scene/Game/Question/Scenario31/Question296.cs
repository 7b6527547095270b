/*
 * Runs Question161's Start through base.Start first. It then calls StandStillObject.InitAll on
 * quest_item objects and passes field_left to a new QuestionJudgeManager. CheckClear returns
 * m_GameClear.
 */
using UnityEngine;

// Mass Pin

public class Question296 : Question161 {

    const string COLLISION = "Question296_Collision";

    public Question296() {

    }

    protected override void Start() {
        base.Start();

        StandStillObject.InitAll("quest_item");
        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        judge_manager.SetCollisionToField("field_left");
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
