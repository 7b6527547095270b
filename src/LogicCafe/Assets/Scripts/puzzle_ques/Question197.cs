/*
 * Clears the puzzle when the check target stays turned to about 270 degrees until the clear
 * countdown finishes, under rightward gravity set before base.Start. Update runs the countdown
 * while the world z rotation is in range and resets it when the rotation leaves the range. All
 * checks stop once m_GameClear is set.
 */
using UnityEngine;

public class Question197 : QuestionBase {

	const string COLLISION = "Question197_Collision";

	bool m_Anime;

	Transform m_Trans;

	// Use this for initialization
	protected override void Start () {

		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.RIGHT);
		base.Start ();
		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		check_target.AddComponent(System.Type.GetType(COLLISION));
		SpriteRenderer sr = check_target.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

		m_Trans = check_target.transform;
		m_Anime = false;
	}
	
	// Update is called once per frame
	protected override void Update () {
		
		base.Update ();

		if (!m_GameClear) {
			float r = m_Trans.rotation.eulerAngles.z;

			// For example, 270 starts the count and 276 resets it. m_Anime keeps the animator
			// bools from being set again every frame.
			if (r >= 265f && r <= 275f) {
				if (!m_Anime) {
					m_Anime = true;
					m_ClearCountAnime.SetBool (INIT_KEY, false);
					m_ClearCountAnime.SetBool (RESET_KEY, false);
				}
			} else {
				if (m_Anime) {
					m_Anime = false;
					m_ClearCountAnime.SetBool (RESET_KEY, true);
				}
			}
				
			if (m_Anime) {
				var info = m_ClearCountAnime.GetCurrentAnimatorStateInfo (0);
				if (info.IsName (END_ANIME_NAME)) {
					m_GameClear = true;
				}
			}
		}
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {

		base.ResetQuestion ();
	}
}
