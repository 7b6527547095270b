using UnityEngine;

public class Question105 : QuestionBase {
	private const string COLLISION = "Question105_Collision";

	public Question105() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

		// クリアエリアの色を変更
		GameObject target = GameObject.FindGameObjectWithTag("check_area");
		SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
		renderer.color = m_Color;

		// あたり判定用にスクリプトコンポーネント追加
		GameObject o = GameObject.FindGameObjectWithTag("check_target");
		o.AddComponent(System.Type.GetType(Question105.COLLISION));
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
