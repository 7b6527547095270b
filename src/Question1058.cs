using UnityEngine;

public class Question1058 : QuestionBase {
	private const string COLLISION = "Question1058_Collision";

	public Question1058() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
        // 氷が全部解けたらクリア
        QuestionElement _element = QuestionElement.Create(gameObject);
        IceBlock[] iceBlocks = FindObjectsOfType<IceBlock>();
        _element.AddOnUpdateDelegate(n =>
        {
            int meltedCount = 0;
            foreach (var iceBlock in iceBlocks)
            {
                if(iceBlock.IsMelted) meltedCount++;
            }
            _element.IsClear = (meltedCount == iceBlocks.Length);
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
