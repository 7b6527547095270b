/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's trigger-exit collision
 * check, with the other overrides deferring to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 自由移動のキャラを移動範囲外に衝突させよう！
/// </summary>
public class Question520 : QuestionBase
{
    private const string COLLISION = "Question520_Collision";


	protected override void Start()
	{
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_EXIT, true);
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
