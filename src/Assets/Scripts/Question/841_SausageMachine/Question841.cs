/*
 * When the judge manager on this object reports game clear, the check_target object's collider and
 * sprite are disabled and the quest_item handle's Animator receives the Start trigger.
 */
using UnityEngine;

public class Question841 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question841_Collision";

    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();
        judgeManager.RegisterOnGameClearDelegate(
            ()=>
            {
                // Both objects are looked up inside the delegate, at clear time, so each must be
                // active then for FindGameObjectWithTag to return it.
                GameObject sausages = GameObject.FindGameObjectWithTag("check_target");
                sausages.GetComponent<Collider2D>().enabled = false;
                sausages.GetComponent<SpriteRenderer>().enabled = false;
                GameObject handle = GameObject.FindGameObjectWithTag("quest_item");
                Animator anim = handle.GetComponent<Animator>();
                // The trigger is named Start and is set on the handle's Animator only after the
                // sausages are hidden.
                anim.SetTrigger("Start");
            }
        );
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
