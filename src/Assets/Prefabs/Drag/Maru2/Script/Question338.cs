/*
 * Creates one question judge in Start that checks for a clear on trigger exit. It differs from the
 * trigger-exit setup above only in that no objects are passed to StandStillObject.InitAll first.
 */
using UnityEngine;

public class Question338 : QuestionBase
{
    private const string COLLISION = "Question338_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();
        judge.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);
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
