/*
 * Creates one question judge in Start and hands it the field_left identifier through
 * SetCollisionToField, so clearing depends on contact with that field. Update, CheckClear and
 * ResetQuestion add nothing to the base behaviour.
 */
using UnityEngine;

public class Question332 : QuestionBase
{
    private const string COLLISION = "Question332_Collision";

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
