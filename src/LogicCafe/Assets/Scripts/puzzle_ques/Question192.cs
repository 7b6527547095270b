/*
 * Clears the puzzle when the check target's parent is held near upside down while landed. Each
 * frame, Update starts the clear countdown when IsValidRotation becomes true and quits it when
 * that check fails. m_GameClear is set at the animator's end state.
 */
using UnityEngine;

public class Question192 : QuestionBase {

	const string COLLISION = "Question192_Collision";

	Transform m_Observer;
	bool m_Landing;

	bool m_IsCount;

	// Use this for initialization
	protected override void Start () {

		base.Start ();

		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		m_Observer = check_target.transform.parent;
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();

		float r = m_Observer.localEulerAngles.z;

		if (!m_IsCount && IsValidRotation (r)) {
			StartCount ();
		} else if (m_IsCount && !IsValidRotation (r)) {
			QuitCount ();
		}
			

		if (m_IsCount) {
			var info = m_ClearCountAnime.GetCurrentAnimatorStateInfo (0);
			if (info.IsName (END_ANIME_NAME) && !m_GameClear) {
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

	public void SetLandingFlag (bool flag) {
		m_Landing = flag;
	}

	bool IsValidRotation (float r) {
		// Accepts 177 to 183 degrees inclusive, and only while m_Landing is true. For example, 180
		// passes, while 176.9 or 183.5 fails.
		return r >= 177f && r <= 183f && m_Landing;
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
