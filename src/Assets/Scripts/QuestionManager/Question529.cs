/*
 * Turns each object tagged clear_target into a judged element that clears when it collides with an
 * object tagged check_target. On that collision both objects are hidden, lose their colliders and
 * become kinematic, which takes them out of play. Reset delegates undo this: one per element
 * restores that element, and one more restores every object tagged check_target.
 */
using UnityEngine;

public class Question529 : QuestionBase {

	private const string COLLISION = "Question529_Collision";

	public Question529( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        GameObject[] _targets = GameObject.FindGameObjectsWithTag("clear_target");

        // _element is declared inside the loop body, so each lambda captures its own element
        // rather than the last one created.
        for(int i = 0; i < _targets.Length; i++)
        {
            QuestionElement _element = QuestionElement.Create(_targets[i], EventTarget.CollisionType.COLLISION_ENTER, false);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG,"clear_target" , "check_target");
            // pObject is the object handed to the clear action; it gets exactly the same hiding,
            // collider and kinematic treatment as the element itself.
            _element.AddOnClearAction((GameObject pObject)=>
            {
                _element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                pObject.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
                pObject.gameObject.GetComponent<Collider2D>().enabled = false;
                ExtendUtil.GetRigidbody(_element.gameObject).isKinematic = true;
                ExtendUtil.GetRigidbody(pObject.gameObject).isKinematic = true;
            });
            RegisterResetDelegate(()=>{
               _element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
               _element.gameObject.GetComponent<Collider2D>().enabled = true;
               ExtendUtil.GetRigidbody(_element.gameObject).isKinematic = false;
            });
            judgeManager.AddElement(_element);
        }

        // Check targets are restored by a tag search when reset runs, so every check_target
        // present at that moment is re-enabled, including ones that were never hit.
        RegisterResetDelegate(() =>
        {
            GameObject[] _objects = GameObject.FindGameObjectsWithTag("check_target");
            for(int i = 0; i < _objects.Length; i++)
            {
                _objects[i].gameObject.GetComponent<SpriteRenderer>().enabled = true;
                _objects[i].gameObject.GetComponent<Collider2D>().enabled = true;
                ExtendUtil.GetRigidbody(_objects[i]).isKinematic = false;
            }
        });
	}

	protected override void Update( ) {
		base.Update ();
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
