/*
 * Clears once the single BreakObject in the scene is broken: a collider-less QuestionElement on
 * this object copies block.IsBreak into IsClear on every update, and the QuestionJudgeManager
 * judges that element.
 */
using UnityEngine;
using System;

public class Question781 : QuestionBase {
    private const string COLLISION = "Question781_Collision";

    protected override void Start () {
		base.Start();
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();
		var element = QuestionElement.Create(gameObject);
		element.AllDeleteColliderEvents();
		manager.AddElement(element);

		// FindObjectOfType returns one BreakObject, so only that block decides the result.
		BreakObject block = UnityEngine.Object.FindObjectOfType<BreakObject>();
		element.AddOnUpdateDelegate((int frameCount) => {
			element.IsClear = block.IsBreak;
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
