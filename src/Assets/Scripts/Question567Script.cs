/*
 * Creates a QuestionJudgeManager at start with a trigger-enter clear check whose second argument
 * is false. The remaining members pass through to QuestionBase or return m_GameClear.
 */
using UnityEngine;

public class Question567 : QuestionBase
{
    private const string COLLISION = "Question567_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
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
