/*
 * Judges the question by how many MagnetObjects in the scene are connected. A collider-less
 * element on this object recounts them on every update.
 */
using UnityEngine;
using System;

public class Question785 : QuestionBase {
    private const string COLLISION = "Question785_Collision";

    protected override void Start () {
		base.Start();
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();
		var element = QuestionElement.Create(gameObject);
		MagnetObject[] magnets = UnityEngine.Object.FindObjectsOfType<MagnetObject>();
		element.AllDeleteColliderEvents();
		element.AddOnUpdateDelegate((int frameCount) => {
			int num = 0;
			foreach(var magnet in magnets) {
				if(magnet.IsConnect) 
					num++;
			}
			// IsClear is assigned on every update, so it drops back to false if the count falls;
			// 29 connected magnets are not enough, while 30 or more are.
			element.IsClear = (num >= 30);
		});
		manager.AddElement(element);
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
