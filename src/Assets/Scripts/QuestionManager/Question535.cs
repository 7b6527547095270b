/*
 * Runs with zero gravity and registers a trigger-enter clear check whose count argument scales
 * with the number of check_target objects.
 */
using UnityEngine;

public class Question535 : QuestionBase {

	private const string COLLISION = "Question535_Collision";

	public Question535( ) {

	}

	protected override void Start( ) {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        // The count is 70% of the check_target objects, truncated by the int cast: 10 objects give
        // 7, and 5 objects give 3 (3.5 truncated).
        judgeManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, (int)(GameObject.FindGameObjectsWithTag("check_target").Length * 0.7f));
	}

	protected override void Update( ) {
		base.Update ();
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
