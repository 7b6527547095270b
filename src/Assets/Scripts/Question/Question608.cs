/*
 * Sets up a single-element question. The object parts_ring is watched for trigger-enter and its
 * name is compared with that of CheckObj; afterwards the judge manager's clear count setting is
 * switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question608 : QuestionBase {

	private const string COLLISION = "Question608_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();

		QuestionJudgeManager _mgr = QuestionJudgeManager.Create ();
		GameObject _check = GameObject.Find ("CheckObj");
		// Both objects are found by exact name; if either is missing, the .name reads below throw.
		GameObject _ring = GameObject.Find ("parts_ring");

		QuestionElement _element = QuestionElement.Create (_ring, EventTarget.CollisionType.TRIGGER_ENTER, true);
		_element.SetCompareAttribute (QuestionElement.CompareType.NAME, _ring.name, _check.name);
		_mgr.AddElement (_element);
		_mgr.SetClearCount (true);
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
