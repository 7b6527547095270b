/*
 * Creates one question judge in Start that checks for a clear on trigger enter. The element it
 * returns is kept in a local and never configured further, so all clearing, checking and resetting
 * stays with QuestionBase and the judge.
 */
using UnityEngine;

public class Question333 : QuestionBase
{
    private const string COLLISION = "Question333_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();
        var element = judge.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
    }
	
	// Update is called once per frame
	protected override void Update () 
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
