/*
 * Adds line renderers to all quest items and registers each check_target as a collision-enter
 * element that looks for contact between check_target and field_bottom tags. When the judge
 * reports the game cleared, the field_bottom object is tinted with m_Color.
 */
using UnityEngine;

public class Question346 : QuestionBase
{
    private const string COLLISION = "Question346_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();

        var questItemList = GameObject.FindGameObjectsWithTag("quest_item");
        foreach (var questItem in questItemList)
        {
            questItem.AddComponent<AnchoredJointLineRenderer>();
        }

        var checkTragetList = GameObject.FindGameObjectsWithTag("check_target");        
        foreach (var _obj in checkTragetList)
        {
            var element = QuestionElement.Create(_obj, EventTarget.CollisionType.COLLISION_ENTER, false);
            // Each check target has its own element, so every tagged object must touch the bottom
            // field, not just one.
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
            judge.AddElement(element);
        }

        // The tag is looked up only when the delegate runs, so the object tagged field_bottom must
        // be active at clear time for the lookup to succeed.
        judge.RegisterOnGameClearDelegate(() =>
            {
                GameObject.FindGameObjectWithTag("field_bottom").SetColor(m_Color);
            });
    }
	
	// Update is called once per frame
	protected override void Update () 
    {
        base.Update();
	}

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
