/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's trigger-enter collision
 * check, with the other overrides deferring to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// タルを破壊して樽の内部にある爆弾を外に出しましょう。
/// </summary>
public class Question515 : QuestionBase
{
    private const string COLLISION = "Question515_Collision";


	protected override void Start()
	{
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, true);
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
