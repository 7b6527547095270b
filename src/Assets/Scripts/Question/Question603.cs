/*
 * Initialises the quest_item objects as shrinking objects and creates a trigger-enter clear check
 * with the flag false. The clear action chained onto that check recolours the object tagged
 * field_right.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question603 : QuestionBase {

	private const string COLLISION = "Question603_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		ShrivelObject.InitAll ("quest_item");
		QuestionJudgeManager mQuestionMng = QuestionJudgeManager.Create ();
		mQuestionMng.SetCollisionClear_Check (EventTarget.CollisionType.TRIGGER_ENTER, false)
			.AddOnClearAction (delegate (GameObject pObject) {
			// The field is looked up by tag each time the action runs and is painted with the
			// question's m_Color.
			ExtendUtil.SetColor (GameObject.FindGameObjectWithTag ("field_right"), m_Color);
		});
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
