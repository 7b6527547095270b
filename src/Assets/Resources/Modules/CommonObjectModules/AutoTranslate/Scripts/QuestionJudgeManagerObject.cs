/*
 * Once the question tagged quest_main starts, configures the sibling QuestionJudgeManager from
 * these inspector settings. It applies a collision judge template, clear counting, text color and
 * position, and optionally the shared draw color. Outside the game it does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(QuestionJudgeManager))]
public class QuestionJudgeManagerObject : MonoBehaviour
{
	[System.Serializable]
	public class TemplateSetting
	{
		public JudgeTemplate template;
		/// <summary>
		/// Read only by the Field template.
		/// </summary>
		public string fieldTag;
		public EventTarget.CollisionType collisionType;
		/// <summary>
		/// Read only by the ClearAndCheck template.
		/// </summary>
		public int requireCount = 1;
	}

	public enum JudgeTemplate
	{
		None,
		ClearAndCheck,
		Field,
	}

	// ----------------------

	public TemplateSetting templateSetting;
	public bool isCount;
	public bool useTextColor;
	public Color textColor;
	public Vector2 textPosition;
	public bool useDrawColor;
	public Color drawColor;

	// ---------------------

	private void OnEnable()
	{
		if(!ExtendUtil.IsInGame()){ return; }

		// Needs an object tagged quest_main carrying a QuestionBase in the scene.
		QuestionBase question  = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();
		question.RegisterStartDelegate(() => 
		{
		    Init ();		
		});
	}
	
	private void Init()
	{
		QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager> ();
		manager.Init (gameObject);

		// With None, no collision judging is set up, but the settings below still apply.
		switch(templateSetting.template)
		{
		case JudgeTemplate.ClearAndCheck:
			manager.SetCollisionClear_Check (templateSetting.collisionType, isCount,templateSetting.requireCount);
			break;
		case JudgeTemplate.Field:
			manager.SetCollisionToField (templateSetting.collisionType, templateSetting.fieldTag);
			break;
		}

		manager.SetClearCount (isCount);

		if(useTextColor){
			manager.SetTextColor (textColor);
		}

		manager.SetTextPosition (textPosition);

		if(useDrawColor){
			// The value is set on a shared singleton, so the last object to initialize with
			// useDrawColor decides it.
			PhysicsDrawManagerScript.Instance.drawColor = drawColor;
		}
	}
}
