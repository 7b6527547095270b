/*
 * Sets up a question whose only clear rule is a trigger-enter collision check registered on a
 * newly created QuestionJudgeManager; CheckClear reports the base m_GameClear flag.
 */
using UnityEngine;

public class Question527 : QuestionBase {

	private const string COLLISION = "Question527_Collision";

	public Question527( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
