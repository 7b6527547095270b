/*
 * Sets zero gravity, places the judge text at a fixed offset, and judges one trigger enter between
 * the objects named Collider0 and Collider1 by comparing their names.
 */
using UnityEngine;

public class Question666 : QuestionBase {

	const string COLLISION = "Question666_Collision";

	protected override void Start()
	{
		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start ();

		var manager = QuestionJudgeManager.Create ();
		manager.SetTextPosition (new Vector2 (2.91f, 0.0f));
        // The body advances i a second time, so each pass pairs Collider i with Collider i+1. With
        // a bound of 2, only the pair 0 and 1 is built.
        for (int i = 0; i < 2; i++)
        {
            var col1 = GameObject.Find("Collider" + i);
            i++;
            var col2 = GameObject.Find("Collider" + i);
            var element = QuestionElement.Create(col1, EventTarget.CollisionType.TRIGGER_ENTER, true);
            element.SetCompareAttribute(QuestionElement.CompareType.NAME, col1.name, col2.name);
            manager.AddElement(element);
        }

		manager.SetClearCount (false);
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
