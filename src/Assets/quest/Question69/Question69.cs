/*
 * Adds the component named by COLLISION to the clear_target object and tints the check_target
 * sprite with m_Color at start. GameClear colors the object it is given, raises its sorting order
 * to 3 and sets the clear flag.
 */
using UnityEngine;

public class Question69 : QuestionBase {

	const string COLLISION = "Question69_Collision";

	protected override void Start()
	{
		base.Start ();

		GameObject _target = GameObject.FindGameObjectWithTag ("clear_target");
		_target.AddComponent (System.Type.GetType(COLLISION));

		// _target is reused here, so from this point it refers to the check_target object, not the
		// clear_target.
		_target = GameObject.FindGameObjectWithTag ("check_target");
		SpriteRenderer _sprite = _target.GetComponent<SpriteRenderer> ();
		_sprite.color = m_Color;
	}

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}

	public void GameClear(GameObject _collider)
	{
		// The passed object must have a SpriteRenderer for the color and order to be applied.
		SpriteRenderer _sprite = _collider.GetComponent<SpriteRenderer> ();
		_sprite.color = m_Color;
		_sprite.sortingOrder = 3;

		m_GameClear = true;
	}
}
