using UnityEngine;
using System;

/// <summary>
/// Starts with a collider-less element already clear and turns it false if the hero touches a
/// clear_target, which also breaks the House. When the tree lands in the check_area, the tree loses
/// its collider and fades out, and the hero becomes dynamic. On game clear the field_bottom is
/// tinted with m_Color, and the reset delegate restores the tree and freezes the hero again.
/// </summary>
public class Question802 : QuestionBase {
    private const string COLLISION = "Question802_Collision";
    protected override void Start () {
		base.Start();
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();
		var element = QuestionElement.Create(gameObject);
		element.AllDeleteColliderEvents();
		element.SetDafaultClearState(true);
		manager.AddElement(element);
		GameObject area = GameObject.FindGameObjectWithTag("check_area");
		GameObject tree = GameObject.FindGameObjectWithTag("quest_item");
		GameObject hero = GameObject.FindGameObjectWithTag("check_target");
		EventTarget areaEvent = area.AddComponent<EventTarget>();
		areaEvent.AddOnHitAction((Collision2D collision) => {
			GameObject obj = collision.collider.gameObject;
			if(obj.tag.Equals("quest_item")) {
				// The collider goes off before the fade starts, so the fading tree no longer
				// collides.
				tree.GetComponent<Collider2D>().enabled = false;
				tree.GetComponent<AnimationNode>().AnimateColor(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
				hero.GetRigidbody().isKinematic = false;
			}
		});
		EventTarget heroEvent = hero.AddComponent<EventTarget>();
		heroEvent.AddOnHitAction((Collider2D collider) => {
			if(collider.gameObject.tag.Equals("clear_target")) {
				// Nothing in this class sets the element back to true.
				element.IsClear = false;
				GameObject.Find("House").GetComponent<BreakObject>().Break();
			}
		});
		manager.RegisterOnGameClearDelegate(() => {
			GameObject.FindGameObjectWithTag("field_bottom").SetColor(m_Color);
		});
		RegisterResetDelegate(() => {
			tree.GetComponent<Collider2D>().enabled = true;
			tree.GetComponent<AnimationNode>().ClearAnimation();
			tree.GetComponent<SpriteRenderer>().color = Color.white;
			hero.GetRigidbody().isKinematic = true;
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
