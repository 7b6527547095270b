/*
 * Start looks up the two named triangle parts and the QuestionJudgeManager into locals. The
 * remaining overrides only forward to QuestionBase, and CheckClear reports m_GameClear as that
 * state leaves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question796 : QuestionBase {
    private const string COLLISION = "Question796_Collision";
    private Color m_White = new Color(1.0f, 1.0f, 1.0f);

    protected override void Start () {
		base.Start();
		List<GameObject> fieldParts = new List<GameObject>();
		fieldParts.Add(GameObject.Find("parts_triangle_checkTarget"));
		fieldParts.Add(GameObject.Find("parts_triangle_clearTarget"));
		QuestionJudgeManager manager = base.GetComponent<QuestionJudgeManager>();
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
