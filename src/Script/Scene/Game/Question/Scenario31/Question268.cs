/*
 * Runs StandStillObject.InitAll on quest_item objects at start, then gets a QuestionJudgeManager
 * and hands it field_left via SetCollisionToField. CheckClear returns m_GameClear, and the
 * remaining overrides just call the base.
 */
using UnityEngine;

public class Question268 : QuestionBase {

    const string COLLISION = "Question268_Collision";

    public Question268() {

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
