using UnityEngine;

public class Question1048 : QuestionBase {
	private const string COLLISION = "Question1048_Collision";

	public Question1048() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
        BreakObject[] allBreakObjects = FindObjectsOfType<BreakObject>();
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
        QuestionElement _element = QuestionElement.Create(gameObject);
        _element.AddOnUpdateDelegate((n) =>
        {
            int breakedObjCount = 0;
            foreach (var breakObject in allBreakObjects)
            {
                if (breakObject.IsBreak) breakedObjCount++;
            }
            if(breakedObjCount == allBreakObjects.Length)
            {
                _element.IsClear = true;
            }
        });

        _manager.AddElement(_element);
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
		return m_GameClear;
	}

	/// <summary>
	/// Resets the question.
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
