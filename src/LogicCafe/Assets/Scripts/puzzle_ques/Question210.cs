/*
 * Makes the check target's parent Rigidbody2D non-kinematic and attaches the collision component
 * to the clear target. GameClear recolors the given collider with m_Color, raises its sorting
 * order to 3 and marks the puzzle cleared.
 */
using UnityEngine;

public class Question210 : QuestionBase {

	const string COLLISION = "Question210_Collision";

	// Use this for initialization
	protected override void Start () {

		base.Start ();
		GameObject pivot_block = GameObject.FindGameObjectWithTag ("check_target");
		pivot_block.transform.parent.gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;

		GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
		clear_target.AddComponent(System.Type.GetType(COLLISION));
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

	public void GameClear(GameObject _collider) {
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
		sr.sortingOrder = 3;
		m_GameClear = true;
	}
}
