/*
 * Gives the check_target a line renderer and creates a judge that checks for a clear on trigger
 * enter, passing false where several other questions pass true.
 */
using UnityEngine;

public class Question351 : QuestionBase
{
    private const string COLLISION = "Question351_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var checkTarget = GameObject.FindGameObjectWithTag("check_target");

        // The width is set on the new component before any line is shown; 0.03 is a world-space
        // width.
        checkTarget.AddComponent<AnchoredJointLineRenderer>().Width = 0.03f;

        var judge = QuestionJudgeManager.Create();
        judge.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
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
