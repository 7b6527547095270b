/*
 * Calls StandStillObject.InitAll for the quest_item tag, then creates a QuestionJudgeManager whose
 * clear check is a trigger-exit collision check with true as its second argument.
 */
using UnityEngine;

public class Question554 : QuestionBase
{
    private const string COLLISION = "Question554_Collision";

    protected override void Start()
    {
        base.Start();
        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();
        l_Manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);
    }

    // Update is called once per frame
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
