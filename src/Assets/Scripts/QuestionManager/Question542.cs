/*
 * Start creates a judge manager and passes "field_left" to SetCollisionToField, and CheckClear
 * returns m_GameClear.
 */
using UnityEngine;

public class Question542 : QuestionBase {

	private const string COLLISION = "Question542_Collision";

	public Question542( ) {

	}

	protected override void Start( ) {
		base.Start();
        //フィールドのみとの当たり判定削除
        QuestionJudgeManager.Create().SetCollisionToField("field_left");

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
