/*
 * Sets zero gravity, attaches the collision component to the clear target, and lets CountStart and
 * CoundEnd start or reset the clear countdown animation. Update sets m_GameClear once the animator
 * is in its end state.
 */
using UnityEngine;

public class Question194 : QuestionBase {

	const string COLLISION = "Question194_Collision";

	// Use this for initialization
	protected override void Start () {

		// Gravity is switched before base.Start, so the base setup already runs under zero
		// gravity.
		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start ();
		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		clear_target.AddComponent(System.Type.GetType(COLLISION));
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();

		if (!m_GameClear) {
			var info = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);
			if (info.IsName(END_ANIME_NAME)) {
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

	public void CountStart() {
		m_ClearCountAnime.SetBool(INIT_KEY, false);
		m_ClearCountAnime.SetBool(RESET_KEY, false);
	}

	public void CoundEnd () {
		m_ClearCountAnime.SetBool(RESET_KEY, true);
	}
}
