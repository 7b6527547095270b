/*
 * Clears when the check_target object hits a clear_target while CheckRotation passes, and blocks
 * the clear if it first hits a quest_item. On success the hit action breaks the object named Mato.
 * On a quest_item hit it sets _isOut and freezes the body. A reset delegate registered with the
 * base class clears _isOut and makes the body dynamic again.
 */
using UnityEngine;

public class Question702 : QuestionBase 
{
    private const string COLLISION = "Question702_Collision";


    /// <summary>
    /// Called by Unity when program starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();
             
        GameObject item = GameObject.FindGameObjectWithTag("check_target");

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        QuestionElement _element = QuestionElement.Create(item);

        Rigidbody2D _r = _element.gameObject.GetRigidbody();

        _element.AllDeleteColliderEvents();
        _element.SetClearRotationLimit(0.00f, 40.00f);
        // A local captured by both lambdas, so the hit action and the reset delegate share this
        // one flag.
        bool _isOut = false;
        
        _element.AddOnHitAction((Collider2D pCollider) =>
        {
            if (_element.CheckRotation())
            {             
                // Once _isOut is set, later clear_target hits are ignored until reset. Example:
                // touching a quest_item and then the target gives no clear.
                if (pCollider.gameObject.tag.Equals("clear_target") && !_element.IsClear && !_isOut)
                {
                    GameObject.Find("Mato").GetComponent<BreakObject>().Break();
                    _element.IsClear = true;
                }
                else if (pCollider.gameObject.tag.Equals("quest_item") && !_element.IsClear)
                {
                    _isOut = true;
                    // A kinematic body is no longer moved by physics, so the object stops where it
                    // hit.
                    _r.isKinematic = true;
                }   
            }
        });

        RegisterResetDelegate(() => 
        {
            _isOut = false;

            _element.gameObject.GetRigidbody().isKinematic = false;
        });
        manager.AddElement(_element);

    }

    //Use this for update.
    //Leave empty mean use BaseClass's Update().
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
