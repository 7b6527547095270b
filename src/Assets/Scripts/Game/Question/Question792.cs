/*
 * Clears the question when a clear_target has spent 180 update calls inside the check_target's
 * trigger. Entering starts the ball fire effect and the counting, and leaving stops both. Each
 * counted update also rewrites the sprite's alpha. The reset delegate restores the colour, the
 * root fire animator and the counters.
 */
using UnityEngine;
using System;

public class Question792 : QuestionBase {
    private const string COLLISION = "Question792_Collision";

    protected override void Start () {
		base.Start();
		GameObject target = GameObject.FindGameObjectWithTag("check_target");
		QuestionElement element = QuestionElement.Create(target);
		element.AllDeleteColliderEvents();
		Animator _ballFire = GameObject.Find("FireEffect").GetComponent<Animator>();
		Animator _rootFire = GameObject.Find("FireEffect2").GetComponent<Animator>();
		// 60 * 3 = 180 update calls; count is not cleared on exit, so time spent inside adds up
		// across separate visits until a reset.
		const int TIME = 60 * 3;
		int count = 0;
		bool _isIn = false;
		element.AddOnHitAction((Collider2D collider) => {
			if(!collider.gameObject.tag.Equals("clear_target"))
				return;
			_isIn = true;
			_ballFire.SetTrigger("Start");
		}, (Collider2D collider) => {
			if(!collider.gameObject.tag.Equals("clear_target"))
				return;
			_isIn = false;
			_ballFire.SetTrigger("Reset");
		});
		element.AddOnUpdateDelegate((int value) => {
			if(_isIn) {
				++count;
				SpriteRenderer renderer = element.gameObject.GetComponent<SpriteRenderer>();
				renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, (float)(TIME-count)/(float)count);
				// The equality test means IsClear is set once, on the call where count reaches
				// exactly 180.
				if(count == TIME) {
					element.IsClear = true;
					_ballFire.SetTrigger("Reset");
				}
			}
		});
		RegisterResetDelegate(() => {
			_rootFire.SetTrigger("Reset");
			element.gameObject.GetComponent<SpriteRenderer>().color = m_Color;
			count = 0;
			_isIn = false;
		});
		gameObject.GetComponent<QuestionJudgeManager>().AddElement(element);
    }

	protected override void Update() {
		base.Update();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
