/*
 * Starts the scene in zero gravity with the check_area collider off. The first untagged object to
 * hit the fan switches gravity to BOTTOM, swaps the GravityAll collider for the check_area one,
 * and shows the green child instead of the yellow one. The reset delegate restores every one of
 * those settings.
 */
using UnityEngine;
using System;

public class Question782 : QuestionBase {
    private const string COLLISION = "Question782_Collision";

    protected override void Start () {
		base.Start();
		SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
		GameObject fan = GameObject.FindGameObjectWithTag("quest_item");
		GameObject area = GameObject.FindGameObjectWithTag("check_area");
		Collider2D gravity = area.GetComponent<Collider2D>();
		Collider2D totalGravity = GameObject.Find("GravityAll").GetComponent<Collider2D>();
		gravity.enabled = false;

		//当たりのみチェックする
		EventTarget target = fan.AddComponent<EventTarget>();
		target.AddOnHitAction((Collision2D collision) => {
			GameObject obj = collision.collider.gameObject;
			// Tagged objects are ignored, and gravity.enabled doubles as a one-shot flag: once the
			// area collider is on, later hits do nothing until a reset turns it off again.
			if(!obj.tag.Equals("Untagged") || gravity.enabled)
				return;	
			SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.BOTTOM);
			totalGravity.enabled = false;
			gravity.enabled = true;
			fan.transform.parent.FindChild("yellow").gameObject.SetActive(false);
			fan.transform.parent.FindChild("green").gameObject.SetActive(true);
		});

		RegisterResetDelegate(() => {
			SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
			gravity.enabled = false;
			totalGravity.enabled = true;
			fan.transform.parent.FindChild("yellow").gameObject.SetActive(true);
			fan.transform.parent.FindChild("green").gameObject.SetActive(false);
		});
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
