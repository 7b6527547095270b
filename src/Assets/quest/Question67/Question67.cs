/*
 * Sets up a puzzle whose clear state comes from an animator rather than from collision checks.
 * Start adds the component named by COLLISION to the object tagged check_target. Update latches
 * m_GameClear once the clear-count animation reaches END_ANIME_NAME. CheckStart and CheckEnd drive
 * that animation through its bool parameters.
 */
using UnityEngine;

public class Question67 : QuestionBase {

	const string COLLISION = "Question67_Collision";

	protected override void Start()
	{
		base.Start ();

		GameObject _target = GameObject.FindGameObjectWithTag ("check_target");
		// Type.GetType resolves the component class from its name at runtime.
		_target.AddComponent (System.Type.GetType(COLLISION));

	}

	protected override void Update () {
		base.Update ();

		if( m_GameClear == false )
		{
			// Layer 0 is checked each frame only until clear is latched; after that the test is
			// skipped.
			if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME) == true) 
			{
				m_GameClear = true;
			}
		}
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}

	public void CheckStart()
	{
		// Clearing both INIT_KEY and RESET_KEY lets the count animation run; CheckEnd sets
		// RESET_KEY again.
		m_ClearCountAnime.SetBool (INIT_KEY, false);
		m_ClearCountAnime.SetBool (RESET_KEY, false);
	}

	public void CheckEnd()
	{
		m_ClearCountAnime.SetBool (RESET_KEY, true);
	}
}
