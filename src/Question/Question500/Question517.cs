/*
 * Registers trigger-enter clear checking with a required count of 2, passed as the third argument,
 * while the remaining overrides defer to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 2つ以上の花に花粉を付けましょう！
/// </summary>
public class Question517 : QuestionBase
{
    private const string COLLISION = "Question517_Collision";


	protected override void Start()
	{
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, true, 2);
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
