/*
 * Creates one question judge in Start that checks for a clear on trigger enter, passing true;
 * checking and reset behaviour come from QuestionBase.
 */
using UnityEngine;

public class Question353 : QuestionBase
{
    private const string COLLISION = "Question353_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();
        judge.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
