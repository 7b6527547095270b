/*
 * Sets up a judge manager for trigger-enter clear checks; every other member only forwards to the
 * base class or returns m_GameClear.
 */
using UnityEngine;
using TalneLinCore;
using UnityEngine.SceneManagement;

public class Question389 : QuestionBase
{
    const string COLLISION = "Question389_Collision";

    public Question389()
    {
    }

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager collisionManager = QuestionJudgeManager.Create();
        collisionManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
