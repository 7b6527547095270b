/*
 * Sets up a question with a judge manager created in Start that is set to judge clears on
 * trigger-enter collisions, with false as its flag; CheckClear reports m_GameClear.
 */
using UnityEngine;

public class Question360 : QuestionBase
{
    private const string COLLISION = "Question360_Collision";

    protected override void Start()
    {
        base.Start();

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
