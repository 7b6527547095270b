/*
 * Gives every quest item and check target a line renderer and makes each check_target a
 * collision-enter element that looks for contact between check_target and clear_target tags. A
 * clear cuts the object's line, stops its balloon behaviour and hides it. The judge counts clears.
 * The object tagged field_bottom is deactivated in Start and reactivated in OnDisable, so the two
 * calls form a pair around the question's lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question340 : QuestionBase
{
    private const string COLLISION = "Question340_Collision";

    /// <summary>
    /// Kept in a field because FindGameObjectWithTag does not return inactive objects, so OnDisable
    /// could not find it again after Start deactivates it.
    /// </summary>
    private GameObject mFieldBottom = null;

	// Use this for initialization
	protected override void Start () 
    {
        base.Start();

        mFieldBottom = GameObject.FindGameObjectWithTag("field_bottom");
        mFieldBottom.SetActive(false);

        var judge = QuestionJudgeManager.Create();
		judge.SetClearCount (true);

        
        var check_targetList = GameObject.FindGameObjectsWithTag("check_target");
        // The list is copied from the array so the check targets can be appended and both groups
        // get line renderers in one loop.
        var objList = new List<GameObject>(GameObject.FindGameObjectsWithTag("quest_item"));
        objList.AddRange(check_targetList);
        foreach(var obj in objList)
        {
            obj.AddComponent<AnchoredJointLineRenderer>();
        }
        
        foreach(var check in check_targetList)
        {
            var element = QuestionElement.Create(check, EventTarget.CollisionType.COLLISION_ENTER, false);
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");
            // Disabling the collider and sprite removes the object from play, so the same element
            // cannot hit again before a reset.
            element.AddOnClearAction((pObject) => 
            {
                element.gameObject.GetComponent<AnchoredJointLineRenderer>().Cut();
       			element.gameObject.GetComponent<BalloonObject>().enabled = false;
                element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                element.gameObject.GetComponent<Collider2D>().enabled = false;
            });

            // The reset re-enables the balloon, sprite and collider but does not call anything on
            // the line renderer that the clear action cut.
            RegisterResetDelegate(() =>
                {
                    element.gameObject.GetComponent<BalloonObject>().enabled = true;
                    element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    element.gameObject.GetComponent<Collider2D>().enabled = true;
                });

            judge.AddElement(element);
        }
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

    private void OnDisable()
    {
        mFieldBottom.SetActive(true);
    }
}
