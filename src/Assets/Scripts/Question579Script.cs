/*
 * Creates a QuestionJudgeManager and passes "field_left" to SetCollisionToField in one chained
 * call, which is the question's whole clear setup.
 */
using UnityEngine;

public class Question579 : QuestionBase
{
    private const string COLLISION = "Question579_Collision";

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager.Create().SetCollisionToField("field_left");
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
