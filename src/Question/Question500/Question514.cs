/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's trigger-enter collision
 * check, with every other override deferring to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// タルをやりの先端で突くと壊れる！
/// </summary>
public class Question514 : QuestionBase
{
    private const string COLLISION = "Question514_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, true);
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
