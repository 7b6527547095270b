/*
 * Creates a QuestionJudgeManager at start and passes "field_left" to its SetCollisionToField as
 * the whole clear setup. Update and ResetQuestion only defer to QuestionBase.
 */
using UnityEngine;

public class Question549 : QuestionBase
{
    private const string COLLISION = "Question549_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        l_Manager.SetCollisionToField("field_left");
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
