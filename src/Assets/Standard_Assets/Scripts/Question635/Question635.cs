/*
 * Sets up a trigger-entry collision clear check whose count equals the number of check_target
 * objects found at start.
 */
using UnityEngine;

/// <summary>
/// Question635 : ステび跳ねる
/// 上下に動くボールを、複数回踏んでクリアする
/// </summary>
public class Question635 : QuestionBase
{
    private const string COLLISION = "Question635_Collision";

    public Question635() : base(){}

    protected override void Start()
    {
        base.Start();

        GameObject[] _check_target = GameObject.FindGameObjectsWithTag("check_target");
        // The count is fixed at Start, so with three check_target objects the check is given 3
        // even if objects are added later.
        int _max = _check_target.Length;

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, _max);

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
