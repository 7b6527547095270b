/*
 * Creates a judge manager and lets it judge collision-enter events against the field_right field.
 */
using UnityEngine;

public class Question673 : QuestionBase {

	const string COLLISION = "Question673_Collision";

	protected override void Start()
	{
		base.Start ();
		var manager = QuestionJudgeManager.Create ();
        // The field name ties the check to one side of the field.
        manager.SetCollisionToField(EventTarget.CollisionType.COLLISION_ENTER, "field_right");
	}

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}
}
