/*
 * Tracks one attempt of a ball puzzle: reaching the clear target starts a clear countdown, and any
 * ball passed to GameOver spoils the attempt. GameOver records and tints that ball and stops a
 * running count, while Update sets m_GameClear once the animator reaches its end state during a
 * count. ResetQuestion turns the recorded balls white again and clears both flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question185 : QuestionBase {

	const string COLLISION = "Question185_Collision";
	bool m_GameOver;
	bool m_IsCount;

	List<GameObject> m_Balls;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		SpriteRenderer sr = check_target.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

		// ClearChecker アタッチ
		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		// The component type is resolved from the COLLISION name string, so that string must match
		// the class name exactly.
		clear_target.AddComponent(System.Type.GetType(COLLISION));

		m_Balls = new List<GameObject> ();
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();

		if (m_IsCount) {
			if (m_ClearCountAnime.GetCurrentAnimatorStateInfo (0).IsName (END_ANIME_NAME) && !m_GameClear) {
				m_GameClear = true;
			}
		}
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public void GameOver (GameObject _ball) {

		m_Balls.Add (_ball);
		SetColor (_ball, m_Color);

		// This stays true until ResetQuestion, so later GameClear calls start no countdown.
		m_GameOver = true;

		if (m_IsCount) {
			QuitCount ();
		}
	}

	public void GameClear(GameObject _collider) {
		if (!m_GameOver) {
			StartCount ();
		}
	}

	void SetColor(GameObject _obj, Color _color) {
		SpriteRenderer sr = _obj.GetComponent<SpriteRenderer>();
		sr.color = _color;
	}

	public override void ResetQuestion() {

		base.ResetQuestion ();

		QuitCount ();

		for (int i = 0; i < m_Balls.Count; i++) {
			SetColor (m_Balls [i], Color.white);
		}

		m_Balls.Clear ();

		m_GameClear = false;
		m_GameOver = false;
	}

	void StartCount () {
		if (!m_GameOver) {
			m_IsCount = true;
			m_ClearCountAnime.SetBool (INIT_KEY, false);
			m_ClearCountAnime.SetBool (RESET_KEY, false);
		}
	}

	void QuitCount () {
		m_IsCount = false;
		m_ClearCountAnime.SetBool (RESET_KEY, true);
	}
}
