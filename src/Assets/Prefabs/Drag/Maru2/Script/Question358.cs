/*
 * Uses a collision-enter element whose clear action plays a two-step animation before the element
 * is actually marked clear. Input is blocked throughout: first the hit object moves beside the
 * element and straightens, then it is parented to the element and parts_triangle slides to a fixed
 * position. Only when that second animation ends does input return and IsClear become true.
 */
using UnityEngine;

public class Question358 : QuestionBase
{
    private const string COLLISION = "Question358_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();
        var element = judge.SetCollisionClear_Check(EventTarget.CollisionType.COLLISION_ENTER, false);
        
        element.AddOnClearAction(pObject =>
        {
            // Clear judging is suspended first so the collision does not end the question before
            // the animation finishes; the callback at the end sets IsClear itself.
            element.PreventClearJudge();
            SetIsReceiveInput(false);

            var movablePro = pObject.GetRigidbody();
            var movableObj = GameObject.Find("parts_triangle");
            movableObj.GetComponent<Collider2D>().enabled = false;
            // Both colliders are disabled and the hit object made kinematic so physics cannot
            // disturb the scripted movement.
            pObject.GetComponent<Collider2D>().enabled = false;
            movablePro.isKinematic = true;

            AnimationNode moveAnime = movablePro.gameObject.AddComponent<AnimationNode>();

            var position = element.gameObject.transform.position;
            // The target sits one unit left of the element: with the element at (2, 0, 1), the
            // object moves to (1, 0, 1) over 0.3 seconds.
            position.x -= 1;
            moveAnime.AnimatePosition(position, 0.3f);
            // The rotation runs for the same 0.3 seconds as the move, and only its completion
            // callback starts the next step.
            moveAnime.AnimateRotation(Vector3.zero, 0.3f,() => 
                {
                    // Parenting the object to the element keeps its final place relative to the
                    // element.
                    pObject.transform.parent = element.gameObject.transform;

                    AnimationNode slideAnime = movableObj.AddComponent<AnimationNode>();

                    slideAnime.AnimatePosition(new Vector3(-1.06f, -3.54f, 1.0f), 1f,() => 
                        {
                            SetIsReceiveInput(true);
                            // This is the only place the element is marked clear, and it runs
                            // after the one-second slide.
                            element.IsClear = true;
                        });

                });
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
