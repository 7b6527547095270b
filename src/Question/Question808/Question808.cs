/*
 * Prepares every quest_item with StandStillObject.InitAll at start; the other overrides only
 * forward to QuestionBase.
 */
using UnityEngine;

public class Question808 : QuestionBase {
    private const string COLLISION = "Question808_Collision";
    protected override void Start () {
		base.Start();
		StandStillObject[] mats = StandStillObject.InitAll("quest_item");
    }

	protected override void Update() {
		base.Update();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
