/*
 * Sets up a question whose quest_item and check_target objects are passed to
 * StandStillObject.InitAll, then creates a judge that checks for a clear on trigger exit. Clear
 * state and reset come straight from QuestionBase.
 */
using UnityEngine;

public class Question328 : QuestionBase
{
    private const string COLLISION = "Question328_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        StandStillObject.InitAll("quest_item");
        StandStillObject.InitAll("check_target");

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
        // Nothing here computes the result; it reports whatever QuestionBase or the judge has
        // written into m_GameClear.
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
