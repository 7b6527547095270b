/*
 * Registers one trigger-enter collision clear check on a new judge manager, passing 2 as its count
 * argument, and otherwise relies on QuestionBase.
 */
using UnityEngine;

public class Question538 : QuestionBase {

	private const string COLLISION = "Question538_Collision";

	public Question538( ) {

	}

	protected override void Start( ) {
        base.Start();
        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, 2);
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
