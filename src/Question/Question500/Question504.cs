/*
 * Sets up a question whose clear check is driven by a QuestionJudgeManager listening for
 * trigger-exit events, while the remaining overrides only defer to QuestionBase and its
 * m_GameClear field.
 */
using UnityEngine;

/// <summary>
/// 移動させられることなく道をを渡りきろう！
/// </summary>
public class Question504 : QuestionBase
{
    private const string COLLISION = "Question504_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_EXIT, true);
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
