/*
 * Registers trigger-enter clear checking that needs as many clears as there are "check_target"
 * objects when Start runs.
 */
using UnityEngine;

/// <summary>
/// 魚を一匹ずつ当てて全滅させよう！
/// </summary>
public class Question519 : QuestionBase
{
    private const string COLLISION = "Question519_Collision";


	protected override void Start()
	{
        base.Start();

        // With three fish present at start the count is 3, and objects that appear later do not
        // change it.
        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, true,
            GameObject.FindGameObjectsWithTag("check_target").Length);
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
