using UnityEngine;

public class Question211 : Question161 {

	const string COLLISION = "Question211_Collision";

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
}
