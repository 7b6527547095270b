/*
 * Attaches the collision component to the clear target, tints it with m_Color, and moves the
 * question text 0.2 units down. Reset is delegated to QuestionBase.
 */
using UnityEngine;

public class Question2 : QuestionBase {
	
	const string COLLISION = "Question2_Collision";

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		// ClearChecker をアタッチ
		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		clear_target.AddComponent(System.Type.GetType(COLLISION));
		SpriteRenderer sr = clear_target.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

		// 設問文表示場所を変更
		m_TextPos.y -= 0.2f;
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {

		base.ResetQuestion ();
	}
}
