/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's trigger-enter collision
 * check, with every other override deferring to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 線に衝突したらクリア！
/// </summary>
public class Question511 : QuestionBase
{
    private const string COLLISION = "Question511_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false);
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
