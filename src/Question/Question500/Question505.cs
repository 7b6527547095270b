/*
 * Sets up a question cleared through QuestionJudgeManager's field-collision check against
 * "field_right", while the remaining overrides simply pass through to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// どこかの画面の端に衝突させましょう！
/// </summary>
public class Question505 : QuestionBase
{
    private const string COLLISION = "Question505_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionToField("field_right");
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
