/*
 * Prepares every check_target with StandStillObject.InitAll at start, and logs a message each time
 * the question is reset, before running the base reset.
 */
using UnityEngine;

public class Question789 : QuestionBase {
    private const string COLLISION = "Question789_Collision";
    private GameObject m_BlockBottom;

    protected override void Start () {
		base.Start();
		StandStillObject[] bombs = StandStillObject.InitAll("check_target");
    }

	protected override void Update() {
		base.Update();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {
		Debug.Log("ResetQuestion");
        base.ResetQuestion();
    }
}
