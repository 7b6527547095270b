/*
 * Extends Question161 by attaching its collision component to the check target. GameClear recolors
 * the given collider with m_Color, raises its sorting order to 3 and marks the puzzle cleared.
 */
using UnityEngine;

public class Question196 : Question161 {

	const string COLLISION = "Question196_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start ();
		GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
		check_target.AddComponent(System.Type.GetType(COLLISION));
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public void GameClear(GameObject _collider) {
		SpriteRenderer sr = _collider.GetComponent<SpriteRenderer>();
		sr.color = m_Color;
		sr.sortingOrder = 3;
		m_GameClear = true;
	}
}
