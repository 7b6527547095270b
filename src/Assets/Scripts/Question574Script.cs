/*
 * Creates a QuestionJudgeManager at start with a trigger-exit clear check whose second argument is
 * false. ResetQuestion and Update only call their base versions.
 */
using UnityEngine;

public class Question574 : QuestionBase
{
    private const string COLLISION = "Question574_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, false);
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
