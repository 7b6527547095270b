using UnityEngine;

public class Question106 : QuestionBase {
	private const string COLLISION = "Question106_Collision";
	private Question106_Collision[] m_QuestionScripts = null;

	public Question106() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

		GameObject[] targets = GameObject.FindGameObjectsWithTag("clear_target");
		int l = targets.Length;
		m_QuestionScripts = new Question106_Collision[l];
		for(int i=0;i<l;i++){
			var t = targets[i];

			// あたり判定用にスクリプトコンポーネント追加
			m_QuestionScripts[i] = (Question106_Collision)t.AddComponent(System.Type.GetType(Question106.COLLISION));
		}
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();

		int l = m_QuestionScripts.Length;
		for(int i=0;i<l;i++){
			if(!m_QuestionScripts[i].IsHit()){
				return;
			}
		}
		m_GameClear = true;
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
		int l = m_QuestionScripts.Length;
		for(int i=0;i<l;i++){
			m_QuestionScripts[i].Reset();
		}
	}
}
