/*
 * Extends Question161 by attaching the collision component to the clear target and making its
 * parent's Rigidbody2D non-kinematic so physics moves it. GameClear recolors the given collider
 * and marks the puzzle cleared.
 */
using UnityEngine;

public class Question200 : Question161 {

	const string COLLISION = "Question200_Collision";

	// Use this for initialization
	protected override void Start () {

		base.Start ();
		GameObject pivot_block = GameObject.FindGameObjectWithTag("clear_target");
		pivot_block.AddComponent(System.Type.GetType(COLLISION));
		pivot_block.transform.parent.gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	public void GameClear(GameObject _collider) {
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
		sr.sortingOrder = 3;
		m_GameClear = true;
	}
}
