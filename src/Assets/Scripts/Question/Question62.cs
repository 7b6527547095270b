/*
 * Attaches the component type named by COLLISION to the check_target object and tints that
 * object's sprite with m_Color.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Question62 : QuestionBase {
	
	private const string COLLISION = "Question62_Collision";
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		GameObject obj = GameObject.FindGameObjectWithTag ("check_target");
		// The type is resolved at run time from its name with Type.GetType, so a class named
		// Question62_Collision must exist under that exact name.
		obj.AddComponent (Type.GetType (COLLISION));
		
		SpriteRenderer rd = obj.GetComponent<SpriteRenderer> ();
		rd.color = m_Color;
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
