/*
 * Clears the puzzle once BallIn has been called three times. ResetQuestion rebuilds it by
 * resetting the three ball components found at Start.
 */
using UnityEngine;

public class Question187 : QuestionBase {

	const string COLLISION = "Question187_Collision";

	int m_BallCount;

	Question187_Collision [] m_Balls;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		SpriteRenderer sr = check_target.GetComponent<SpriteRenderer> ();
		sr.color = m_Color;

		// Takes the Question187_Collision from the first three objects tagged check_target, so the
		// scene needs at least three such objects, each carrying that component.
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("check_target");
		m_Balls = new Question187_Collision [3];
		for (int i = 0; i < m_Balls.Length; i++) {
			m_Balls [i] = balls [i].GetComponent<Question187_Collision> ();
		}
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {

		base.ResetQuestion ();
		m_BallCount = 0;
		for (int i = 0; i < m_Balls.Length; i++) {
			m_Balls [i].Reset ();
		}
	}

	public void BallIn () {

		m_BallCount++;
		if (m_BallCount == 3) {
			GameClear ();
		}
	}
}
