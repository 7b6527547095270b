/*
 * Gives the check_target object a line renderer and creates a trigger-enter judge element. On
 * clear, the element's rigidbody becomes dynamic, its AnchoredJoint2D is enabled and the
 * parts_baloon balloon gets power 20. The reset delegate puts the rigidbody back to kinematic and
 * disables the joint, restoring the state before the clear.
 */
using UnityEngine;

public class Question344 : QuestionBase
{
    private const string COLLISION = "Question344_Collision";

	// Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var questItem = GameObject.FindGameObjectWithTag("check_target");
        questItem.AddComponent<AnchoredJointLineRenderer>();

        var judge = QuestionJudgeManager.Create();
        var element = judge.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
        // The body reads element.gameObject, not pObject, so the joint that is freed belongs to
        // the element's own object.
        element.AddOnClearAction(
            pObject => 
            {
                var rb = element.gameObject.GetRigidbody();
                rb.isKinematic = false;
                rb.gameObject.GetComponent<AnchoredJoint2D>().enabled = true;
                GameObject.Find("parts_baloon").GetComponent<BalloonObject>().power = 20;
            });

        // Power is written as 20 here as well, the same value the clear action uses.
        RegisterResetDelegate(() =>
        {
            var rb = element.gameObject.GetRigidbody();
            rb.isKinematic = true;
            rb.gameObject.GetComponent<AnchoredJoint2D>().enabled = false;
            GameObject.Find("parts_baloon").GetComponent<BalloonObject>().power = 20;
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
