/*
 * Adds the component named by COLLISION to every object tagged check_target. GameClear colors the
 * object it is given with m_Color, raises that object's sorting order to 3 and sets the clear flag
 * that CheckClear returns.
 */
using UnityEngine;

public class Question68 : QuestionBase {

	const string COLLISION = "Question68_Collision";

	protected override void Start()
	{
		base.Start ();

		GameObject[] _targets = GameObject.FindGameObjectsWithTag ("check_target");
		int i = 0;
		int l = _targets.Length;
		// One component is added per tagged object; with no tagged objects the loop adds nothing.
		while (i < l) {
			_targets [i].AddComponent (System.Type.GetType(COLLISION));
			i++;
		}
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
		SpriteRenderer _sprite = _collider.GetComponent<SpriteRenderer> ();
		_sprite.color = m_Color;
		// A sorting order of 3 draws the cleared sprite above sprites on lower orders.
		_sprite.sortingOrder = 3;

		m_GameClear = true;
	}
}
