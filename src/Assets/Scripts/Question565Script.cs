/*
 * Creates a QuestionJudgeManager at start and sets up a trigger-enter clear check with true as its
 * second argument. The other members only defer to QuestionBase or report m_GameClear.
 */
using UnityEngine;

public class Question565 : QuestionBase
{
    private const string COLLISION = "Question565_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
