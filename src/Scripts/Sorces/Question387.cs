/*
 * Initializes every quest_item object through StandStillObject.InitAll, then creates a judge
 * manager that is set to check trigger-enter collisions with false as its flag. CheckClear reports
 * m_GameClear.
 */
using UnityEngine;

public class Question387 : QuestionBase
{
    const string COLLISION = "Question387_Collision";

    protected override void Start()
    {
        base.Start();

		StandStillObject.InitAll ("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
