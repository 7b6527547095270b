/*
 * Creates one question judge in Start and passes the field_left identifier to SetCollisionToField;
 * everything else is inherited from QuestionBase unchanged.
 */
using UnityEngine;

public class Question352 : QuestionBase
{
    private const string COLLISION = "Question352_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();
        judge.SetCollisionToField("field_left");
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
