/*
 * Marks the puzzle cleared when a collider passed to GameClear carries a Question202_Collision
 * whose IsConnect check passes for its own id. That check's result is also written to the debug
 * log.
 */
using UnityEngine;

public class Question202 : QuestionBase {

	const string COLLISION = "Question202_Collision";

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {

		base.ResetQuestion ();
	}

	public void GameClear (GameObject _collider) {

		Question202_Collision q202_col = _collider.GetComponent<Question202_Collision>();
		Debug.Log (q202_col.IsConnect (q202_col.id));
		if (q202_col.IsConnect (q202_col.id)) {
			m_GameClear = true;
		}
	}
}
