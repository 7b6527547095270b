/*
 * Extends Question161 with a counter that calls GameClear when BallIn has run twice. On a ja_JP
 * device it also moves the TextArea object to a fixed position.
 */
using UnityEngine;

public class Question190 : Question161 {

	const string COLLISION = "Question190_Collision";
	int m_ClearCount;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		if (SystemLanguageManager.GetDeviceLanguage() == "ja_JP") {
			GameObject.Find ("TextArea").transform.position = new Vector3 (-0.83f, 0f, 0f); 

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
		// The counter is zeroed here so the next attempt again needs two BallIn calls.
		m_ClearCount = 0;
		base.ResetQuestion ();
	}

	public void BallIn (GameObject _ball) {

		m_ClearCount++;

		if (m_ClearCount == 2) {
			GameClear ();
		}
	}
}
