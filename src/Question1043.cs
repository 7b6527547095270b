/*
 * Sets up a question whose element, built on the quest_item object, is given a default clear state
 * of true and loses it when that object hits a check_target collider while moving downward. Start
 * gathers the renderers and colliders under Hero_Body, Tire_Left and Tire_Right as the unpressed
 * set and those under Pressed as the pressed set. A downward hit swaps which set is enabled, and
 * the reset delegate swaps them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question1043 : QuestionBase {
	private const string COLLISION = "Question1043_Collision";

	public Question1043() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
		QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
		GameObject _target = GameObject.FindGameObjectWithTag("check_area");
		GameObject _hummer = GameObject.FindGameObjectWithTag("quest_item");

		List<SpriteRenderer> _beforePressedSprites = new List<SpriteRenderer>();
		// GameObject.Find returns null when no object has that name, so each of these names must
		// exist in the scene or Start throws here.
		_beforePressedSprites.AddRange(GameObject.Find("Hero_Body").GetComponentsInChildren<SpriteRenderer>());
		_beforePressedSprites.AddRange(GameObject.Find("Tire_Left").GetComponentsInChildren<SpriteRenderer>());
		_beforePressedSprites.AddRange(GameObject.Find("Tire_Right").GetComponentsInChildren<SpriteRenderer>());
		List<Collider2D> _beforePressedCollider = new List<Collider2D>();
		_beforePressedCollider.AddRange(GameObject.Find("Hero_Body").GetComponentsInChildren<Collider2D>());
		_beforePressedCollider.AddRange(GameObject.Find("Tire_Left").GetComponentsInChildren<Collider2D>());
		_beforePressedCollider.AddRange(GameObject.Find("Tire_Right").GetComponentsInChildren<Collider2D>());

		List<SpriteRenderer> _afterPressedSprites = new List<SpriteRenderer>();
		_afterPressedSprites.AddRange(GameObject.Find("Pressed").GetComponentsInChildren<SpriteRenderer>());
		List<Collider2D> _afterPressedCollider = new List<Collider2D>();
		_afterPressedCollider.AddRange(GameObject.Find("Pressed").GetComponentsInChildren<Collider2D>());

		QuestionElement _element = QuestionElement.Create(_hummer);
		_element.SetDafaultClearState(true);
		_element.AddOnHitAction((Collider2D collider) => {
			Debug.Log(collider.gameObject.tag);
			if (collider.gameObject.tag.Equals("check_target")) {
				// A negative y velocity means the hammer is falling; for example, y = -3 counts,
				// while y = 0 or any rising hit leaves the state unchanged.
				if (_hummer.GetRigidbody().velocity.y < 0)
				{
                    _element.IsClear = false;
                    SetObjectActive(_beforePressedSprites,_beforePressedCollider,false);
                    SetObjectActive(_afterPressedSprites,_afterPressedCollider,true);
                }
			}
		});
		// Restores the unpressed set and hides the pressed set, undoing the swap made on a
		// downward hit.
		RegisterResetDelegate(() => {
			SetObjectActive(_beforePressedSprites, _beforePressedCollider, true);
			SetObjectActive(_afterPressedSprites, _afterPressedCollider, false);
		});
		_manager.AddElement(_element);
	}

	/// <summary>
	/// Applies one flag to both lists so that what is drawn and what collides stay in step; empty
	/// lists are skipped.
	/// </summary>
	private void SetObjectActive(List<SpriteRenderer> sprites, List<Collider2D> colliders, bool isActive){
		foreach(SpriteRenderer sr in sprites){
			sr.enabled = isActive;
		}
		foreach(Collider2D col in colliders){
			col.enabled = isActive;
		}
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// Problem's clear check
	/// </summary>
	/// <returns><c>true</c>, if clear was checked, <c>false</c> otherwise.</returns>
	public override bool CheckClear() {
		// m_GameClear is inherited from QuestionBase and is not set anywhere in this class.
		return m_GameClear;
	}

	/// <summary>
	/// Resets the question.
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
