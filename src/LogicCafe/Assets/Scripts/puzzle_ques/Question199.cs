/*
 * Extends Question161 with a clear countdown that runs only while the clear target's
 * Question199_Collision reports both isLandding and hasBall. Update starts or quits the count each
 * frame and sets m_GameClear when the animator reaches its end state during a count.
 */
using UnityEngine;

public class Question199 : Question161 {

	const string COLLISION = "Question199_Collision";

	Question199_Collision m_ClearTarget;
	bool m_IsCount;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		m_ClearTarget = clear_target.GetComponent<Question199_Collision> ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		
		base.Update ();

		if (m_ClearTarget.isLandding && m_ClearTarget.hasBall) {
			StartCount ();
		} else {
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

	void StartCount () {
		// The m_IsCount guards make the per-frame calls from Update harmless, so the animator
		// bools change only on a transition.
		if (!m_IsCount) {
			m_IsCount = true;
			m_ClearCountAnime.SetBool (INIT_KEY, false);
			m_ClearCountAnime.SetBool (RESET_KEY, false);
		}
	}

	void QuitCount () {
		if (m_IsCount) {
			m_IsCount = false;
			m_ClearCountAnime.SetBool (RESET_KEY, true);
		}
	}
}
