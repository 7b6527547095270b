/*
 * Adds no behaviour of its own: start, update and reset pass straight to QuestionBase, and clear
 * is reported from the inherited m_GameClear flag.
 */
using UnityEngine;

public class Question1003 : QuestionBase
{
    private const string COLLISION = "Question1003_Collision";

    protected override void Start()
    {
        base.Start();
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
