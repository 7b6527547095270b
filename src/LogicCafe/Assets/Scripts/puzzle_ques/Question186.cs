/*
 * Clears the puzzle when two hit areas report through HitBall. Each caller is stored in m_HitArea
 * and counted, and the second hit calls GameClear. ResetQuestion calls ResetObject on each stored
 * area before zeroing the count.
 */
using UnityEngine;

public class Question186 : QuestionBase {

	const string COLLISION = "Question186_Collision";
	int m_HitCount;
	Question186_Collision[] m_HitArea;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		SpriteRenderer sr = check_target.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

		m_HitArea = new Question186_Collision[2];
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear () {
		return m_GameClear;
	}

	public override void ResetQuestion() {
		base.ResetQuestion ();

		for (int i = 0; i < m_HitCount; i++) {
			m_HitArea [i].ResetObject ();
		}

		m_HitCount = 0;
	}

	public void HitBall (Question186_Collision hitArea) {
		// m_HitCount is both the next free slot and the number of areas ResetQuestion will reset.
		m_HitArea [m_HitCount] = hitArea;
		m_HitCount++;

		if (m_HitCount == 2) {
			GameClear ();
		}
	}
}
