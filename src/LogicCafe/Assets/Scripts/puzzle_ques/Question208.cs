/*
 * Runs a clear countdown between BallIn and BallOut calls. BallIn starts the count if it is idle,
 * BallOut resets it if it is running, and Update sets m_GameClear when the animator reaches its
 * end state during a count. Start tints the check target and attaches the collision component.
 */
using UnityEngine;

public class Question208 : QuestionBase {

	const string COLLISION = "Question208_Collision";

	/// <summary>
	/// Guards StartCount and QuitCount so repeated BallIn or BallOut calls don't set the animator
	/// bools again.
	/// </summary>
	bool m_IsCount;

	// Use this for initialization
	protected override void Start () {

		base.Start ();

		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		SpriteRenderer sr = check_target.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

		// ClearChecker アタッチ
		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		clear_target.AddComponent(System.Type.GetType(COLLISION));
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

	public override void ResetQuestion() {

		base.ResetQuestion ();
	}

	public void BallIn () {

		if (!m_IsCount) {
			StartCount ();
		}
	}

	public void BallOut () {
		
		if (m_IsCount) {
			QuitCount ();
		}
	}

	void StartCount () {
		m_IsCount = true;
		m_ClearCountAnime.SetBool (INIT_KEY, false);
		m_ClearCountAnime.SetBool (RESET_KEY, false);
	}

	void QuitCount () {
		m_IsCount = false;
		m_ClearCountAnime.SetBool (RESET_KEY, true);
	}
}
