/*
 * Clears when every check_target balloon has been pulled into the ClearArea. Each balloon entering
 * the trigger is counted, frozen and animated to the area's position, and the animation that
 * finishes with the count at checkNum calls GameClear. The manager created here cannot clear by
 * itself, because its clear delegate blocks input and calls PreventGameClear. The three lists
 * record what the hit handler changed so the reset delegate can undo it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question809 : QuestionBase {
    private const string COLLISION = "Question809_Collision";
    private int m_TouchBalloonCount = 0;
    private Vector3 m_ResetPos = new Vector3(0.0f, 0.0f, 0.0f);
    private Color m_Pink = new Color(1.0f, 0.0f, 1.0f);
    private Color m_White = new Color(1.0f, 1.0f, 1.0f);

    private List<GameObject> m_GetBaloonObj = new List<GameObject>();
    private List<Rigidbody2D> m_GetBaloonRigidBody = new List<Rigidbody2D>();
    private List<AnimationNode> m_AddAnimNodeList = new List<AnimationNode>();

    protected override void Start () {
		base.Start();

		QuestionJudgeManager manager = QuestionJudgeManager.Create();
		GameObject clearArea = GameObject.Find("ClearArea");

		var checkNum = GameObject.FindGameObjectsWithTag("check_target").Length;
		QuestionElement element = QuestionElement.Create(clearArea, EventTarget.CollisionType.TRIGGER_ENTER, false, checkNum);
		element.SetCompareAttribute(QuestionElement.CompareType.TAG, clearArea.tag, "check_target");
		element.AddOnHitAction(delegate(Collider2D col2d) {
			if (col2d.gameObject.tag != "check_target")
				return;

			++m_TouchBalloonCount;

			// Turning the collider off keeps the same balloon from entering the trigger again and
			// being counted twice.
			col2d.gameObject.GetComponent<Collider2D>().enabled = false;
			Rigidbody2D rigid = col2d.gameObject.GetRigidbody();
			rigid.isKinematic = true;
			AnimationNode node = rigid.gameObject.AddComponent<AnimationNode>();
			m_GetBaloonRigidBody.Add(rigid);
			m_GetBaloonObj.Add(col2d.gameObject);
			m_AddAnimNodeList.Add(node);
			node.AnimatePosition(clearArea.transform.position, 0.5f, () => {
				// With checkNum = 3, the first two arrivals do nothing, and the third, finishing
				// with the count at 3, re-enables input and clears.
				if (m_TouchBalloonCount >= checkNum) {
					SetIsReceiveInput(true);
					GameClear();
				}
			});
			
		});
		manager.RegisterOnGameClearDelegate(() => {
			SetIsReceiveInput(false);
			manager.PreventGameClear();
		});
		manager.AddElement(element);
		RegisterResetDelegate(() => {
			m_GetBaloonRigidBody.ForEach((x) => {
				x.isKinematic = false;
			});
			m_GetBaloonObj.ForEach((x) => {
				x.SetColor(m_White);
				x.GetComponent<Collider2D>().enabled = true;
			});
			m_AddAnimNodeList.ForEach((x) => {
				// Only the AnimationNode components added by the hit handler are destroyed; the
				// balloons themselves stay.
				UnityEngine.Object.Destroy(x);
			});
			m_TouchBalloonCount = 0;
			m_GetBaloonRigidBody.Clear();
			m_GetBaloonObj.Clear();
			m_AddAnimNodeList.Clear();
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
