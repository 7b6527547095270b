/*
 * Sets up a question cleared through QuestionJudgeManager's field-collision check against
 * "field_left", while the remaining overrides simply pass through to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// エレメントをフィールド端に接触させよう！
/// </summary>
public class Question516 : QuestionBase
{
    private const string COLLISION = "Question516_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionToField("field_left");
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
