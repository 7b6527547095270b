/*
 * Extends Question161 with a clear countdown that runs while the quest_item root passes its
 * IsConnect check for its own id. Update starts or stops the count when that result changes, and
 * sets m_GameClear at the animator's end state.
 */
using UnityEngine;

public class Question205 : Question161 {

	const string COLLISION = "Question207_Collision";

	/// <summary>
	/// While this is true, Update skips every check, including base.Update. LateUpdate clears it
	/// after each frame.
	/// </summary>
	public static bool IsResetFlag;
	bool m_IsCount;


	/// <summary>
	/// Because this field is static, the component is shared across instances, and it is looked up
	/// again only while it is null.
	/// </summary>
	private static Question205_Collision m_root;
	public static Question205_Collision root {
		get { 
			if (m_root == null) {
				GameObject g = GameObject.FindWithTag ("quest_item");
				m_root = g.GetComponent<Question205_Collision> ();
			}
			return m_root;
		}
	}

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update () {

		// 前のステージで生き残ったバグったボールを処理しないために書いたやつ
		if (IsResetFlag) {
			return;
		}

		base.Update ();

		if (root.IsConnect (root.id)) {
			if (!m_IsCount) {
				StartCount ();
			}
		} else {
			if (m_IsCount) {
				QuitCount ();
			}
		}

		if (m_IsCount) {
			var info = m_ClearCountAnime.GetCurrentAnimatorStateInfo (0);
			if (info.IsName (END_ANIME_NAME) && !m_GameClear) {
				m_GameClear = true;
			}
		}
	}

	void LateUpdate () {
		IsResetFlag = false;
	}

	public override bool CheckClear() {
		return m_GameClear;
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
