/*
 * Runs StandStillObject.InitAll over quest_item objects at start, then gets a QuestionJudgeManager
 * and passes it field_left through SetCollisionToField. CheckClear returns m_GameClear, and the
 * other overrides only defer to QuestionBase.
 */
using UnityEngine;

// DistanceJoint

public class Question266 : QuestionBase {

    const string COLLISION = "Question266_Collision";

    public Question266() {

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
