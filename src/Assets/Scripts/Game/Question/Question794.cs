/*
 * Clears once at least 80% of the scene's BreakObjects report IsBreak. A collider-less element on
 * this object checks this on every update.
 */
using UnityEngine;
using System;

public class Question794 : QuestionBase {
    private const string COLLISION = "Question794_Collision";
    protected override void Start () {
		base.Start();
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();
		var element = QuestionElement.Create(gameObject);
		element.AllDeleteColliderEvents();
		manager.AddElement(element);
		BreakObject[] blocks = UnityEngine.Object.FindObjectsOfType<BreakObject>();
		element.AddOnUpdateDelegate((int frameCount) => {
			int num = 0;
			foreach(var block in blocks) {
				if(block.IsBreak)
					num++;
			}
			// The threshold is truncated: 10 blocks need 8, and 7 blocks need (int)5.6 = 5. With
			// no blocks the threshold is 0, so the first check clears.
			if(num >= (int)(blocks.Length * 0.8f))
				element.IsClear = true;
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
