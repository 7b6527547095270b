using UnityEngine;
using UnityEngine.UI;

public class Question621 : QuestionBase {

	private const string COLLISION = "Question621_Collision";

	// Use this for initialization
	protected override void Start () {

		base.Start ();
		
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update ();
	}
	
	public override bool CheckClear ()
	{

		return m_GameClear;
	}
	
	
	public override void ResetQuestion ()
	{
		base.ResetQuestion ();
		
	}
}
