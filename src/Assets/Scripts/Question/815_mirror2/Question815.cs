/*
 * Hides the text area when the object tagged quest_item touches an object tagged clear_target, and
 * puts it back on reset. Start adds an EventTarget to the quest_item object. Its hit action logs
 * the other object's tag, moves TextArea away and disables its own collider. The reset delegate
 * restores both.
 */
using UnityEngine;
using System;

public class Question815 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question815_Collision";
    protected override void Start () {
        base.Start();

        GameObject text_collider = GameObject.FindGameObjectWithTag("quest_item");
        EventTarget et = text_collider.AddComponent<EventTarget>();
        et.AddOnHitAction((Collider2D collider) => {
            GameObject obj = collider.gameObject;
            Debug.Log(obj.tag);
            if(obj.tag.Equals("clear_target"))
            {
                // TextArea is moved to (999,999) rather than deactivated, so GameObject.Find,
                // which only returns active objects, can still find it by name in the reset
                // delegate.
                GameObject.Find("TextArea").transform.position = new Vector2(999,999);
                text_collider.GetComponent<Collider2D>().enabled = false;
            }
        });

        RegisterResetDelegate(()=>{
            // The restore position is read at reset time from QuestionJudgeManagerObject on this
            // question's object, not cached in Start.
            Vector2 pos = gameObject.GetComponent<QuestionJudgeManagerObject>().textPosition;
            GameObject.Find("TextArea").transform.position = pos;
            text_collider.GetComponent<Collider2D>().enabled = true;
        });

    }
	
	// Update is called once per frame
	protected override void Update () {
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
