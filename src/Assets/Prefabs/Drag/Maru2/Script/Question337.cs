/*
 * Builds two ordered name checks between numbered colliders and makes the judge count clears. It
 * also fits a spring-jointed quest item with a line renderer and an event target whose hit
 * callbacks switch the joint length between 1 and 2 when a check_target is involved. The joint is
 * looked up once in Start and captured by both callbacks.
 */
using UnityEngine;

public class Question337 : QuestionBase
{
    private const string COLLISION = "Question337_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();

        judge.SetClearCount(true);

        // The body also increments current, so each pass consumes two indices: pass one pairs
        // Collider0 with Collider1, the loop step then makes current 2, and pass two pairs
        // Collider2 with Collider3; current reaches 4 and the loop ends with two elements.
        for (int current = 0; current < 4; ++current)
        {
            var current_object = GameObject.Find("Collider" + current);
            var next_object = GameObject.Find("Collider" + (++current));

            var element = QuestionElement.Create(current_object, EventTarget.CollisionType.TRIGGER_ENTER, true);
            // Each element compares names, so it expects the even collider's object to meet the
            // next odd-numbered one, such as Collider0 with Collider1.
            element.SetCompareAttribute(QuestionElement.CompareType.NAME, current_object.name, next_object.name);

            judge.AddElement(element);
        }

        var questItem = GameObject.FindGameObjectWithTag("quest_item");
        var joint =  questItem.GetRigidbody().GetComponent<SpringJoint2D>();
        questItem.AddComponent<AnchoredJointLineRenderer>();

        var target = questItem.AddComponent<EventTarget>();
        // Both callbacks ignore anything not tagged check_target; the first sets the spring
        // distance to 1 and the second sets it back to 2.
        target.AddOnHitAction(
            (Collision2D pCollision) =>
            {
                if (!pCollision.gameObject.tag.Equals("check_target")) return;
                joint.distance = 1;
            },
            pCollision =>
            {
                if (!pCollision.gameObject.tag.Equals("check_target")) return;
                joint.distance = 2;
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
