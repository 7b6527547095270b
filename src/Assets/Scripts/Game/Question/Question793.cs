/*
 * Turns every check_target balloon into its own QuestionElement that clears when it collides with
 * a clear_target. A cleared balloon has its joint line cut and its balloon behaviour, sprite and
 * collider switched off. All elements go to this object's QuestionJudgeManager, and one reset
 * delegate per balloon turns those three components back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question793 : QuestionBase {
    private const string COLLISION = "Question793_Collision";
    protected override void Start () {
		base.Start();
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();
		GameObject[] balloons = GameObject.FindGameObjectsWithTag("check_target");
		List<GameObject> list = new List<GameObject>(GameObject.FindGameObjectsWithTag("check_target"));
		list.AddRange(balloons);
		foreach(var target in balloons) {
			// element is declared inside the loop, so each clear action and reset delegate
			// captures its own balloon.
			QuestionElement element = QuestionElement.Create(target, EventTarget.CollisionType.COLLISION_ENTER, false);
			element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");
			element.AddOnClearAction((GameObject pObject) => {
				element.gameObject.GetComponent<AnchoredJointLineRenderer>().Cut();
				element.gameObject.GetComponent<BalloonObject>().enabled = false;
				element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
				element.gameObject.GetComponent<Collider2D>().enabled = false;
			});
			RegisterResetDelegate(() => {
				element.gameObject.GetComponent<BalloonObject>().enabled = true;
				element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
				element.gameObject.GetComponent<Collider2D>().enabled = true;
			});
			manager.AddElement(element);
		}  
		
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
