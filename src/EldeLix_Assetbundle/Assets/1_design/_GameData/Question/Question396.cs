/*
 * Makes the quest_item react to drawn shapes: when a body tagged draw_root hits it, the
 * check_target body starts moving under physics and the item is hidden. The judge manager clears
 * on a trigger-enter collision, and the reset delegate makes the target kinematic again and shows
 * the item again so the question can be retried.
 */
using System;
using UnityEngine;
using TalneLinCore;

public class Question396 : QuestionBase
{
    const string COLLISION = "Question396_Collision";

    public Question396()
    {
    }

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);

        GameObject _item = GameObject.FindGameObjectWithTag("quest_item");
        GameObject _check = GameObject.FindGameObjectWithTag("check_target");

        EventTarget _itemEvent = _item.AddComponent<EventTarget>();
        _itemEvent.AddOnHitAction((Collision2D pCollision) =>
        {
            // The tag is read from the hit collider's rigidbody owner, so a child collider of a
            // drawn shape counts as the shape itself.
            GameObject _hit = pCollision.gameObject.GetRigidbody().gameObject;
            if (!_hit.tag.Equals("draw_root"))
            {
                return;
            }
            _check.GetRigidbody().isKinematic = false;
            SetCircleActive(false ,_itemEvent.gameObject);
            
        });

        RegisterResetDelegate(() =>
        {
            _check.GetRigidbody().isKinematic = true;
            SetCircleActive(true, _itemEvent.gameObject);
        });
    }

    /// <summary>
    /// Sets every SpriteRenderer and Collider2D that GetComponentList returns to the same state;
    /// passing false hides the item and stops it from being hit again.
    /// </summary>
    void SetCircleActive(bool pIsEnable,GameObject pObject)
    {
        SpriteRenderer[] renderers = pObject.GetComponentList<SpriteRenderer>();
        Collider2D[] colliders = pObject.GetComponentList<Collider2D>();

        foreach (SpriteRenderer item in renderers)
        {
            item.enabled = pIsEnable;
        }

        foreach (Collider2D item in colliders)
        {
            item.enabled = pIsEnable;
        }
    }
    protected override void Update()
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
