using UnityEngine;

public class Question107 : QuestionBase {
	private const string COLLISION = "Question107_Collision";

	public Question107() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

		// あたり判定用スクリプトは作成する
		GameObject target = GameObject.FindGameObjectWithTag("check_target");
		target.AddComponent(System.Type.GetType(Question107.COLLISION));

		// target部色変更
		SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
		renderer.color = m_Color;

		// 親部分を問題から切り離す
		Rigidbody2D rb = target.transform.parent.gameObject.GetComponent<Rigidbody2D>();
		rb.isKinematic = false;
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

	/// <summary>
	/// ClearCheckScriptより呼ばれる
	/// </summary>
	public void GameClear() {
		GameObject[] qObj = GameObject.FindGameObjectsWithTag("question_root");
		for(int i=0,l=qObj.Length;i<l;i++){
			qObj[i].SetActive(false);
		}
		m_GameClear = true;
	}
}
