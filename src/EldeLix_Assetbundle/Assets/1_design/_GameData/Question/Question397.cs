/*
 * Counts check_target objects that enter the clear_target and removes each from play. It
 * separately counts check_target hits on the quest_item. Both counts are shown as three-digit
 * text. The hit callbacks hold both counters, and the reset delegate sets them and their text back
 * to zero.
 */
using ExtendUtility;
using TalneLinCore;
using System;
using UnityEngine;

public class Question397 : QuestionBase
{
    const string COLLISION = "Question397_Collision";

    public Question397()
    {
    }

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject clearTarget = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement _element = QuestionElement.Create(clearTarget, EventTarget.CollisionType.TRIGGER_ENTER, false,100);
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");

        TextMesh _countText = GameObject.FindGameObjectWithTag("left_clear_target").GetComponent<TextMesh>();
        int _count = 0;
        _element.AddOnHitAction((Collider2D pCollider) =>
        {
            Debug.Log(pCollider.gameObject.tag);
            if (!pCollider.gameObject.tag.Equals("check_target"))
            {
                return;
            }
            // The object is frozen, hidden and stripped of its collider, so it cannot trigger the
            // clear_target again.
            pCollider.gameObject.GetRigidbody().isKinematic = true;
            pCollider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            pCollider.gameObject.GetComponent<Collider2D>().enabled = false;
            _count++;
            // D3 pads to at least three digits: 7 shows as 007, while 1000 keeps all four digits.
            _countText.text = _count.ToString("D3");

        });

        _manager.AddElement(_element);

        TextMesh _outCountText = GameObject.FindGameObjectWithTag("right_clear_target").GetComponent<TextMesh>();
        int _outCount = 0;
        GameObject item = GameObject.FindGameObjectWithTag("quest_item");
        EventTarget _itemEvent = item.AddComponent<EventTarget>();
        _itemEvent.AddOnHitAction((Collider2D pCollider) =>
        {
            if (!pCollider.gameObject.tag.Equals("check_target"))
            {
                return;
            }
            // Objects that hit the quest_item stay active, so the same object can raise this count
            // more than once.
            _outCount++;
            _outCountText.text = _outCount.ToString("D3");

        });

        RegisterResetDelegate(() =>
        {
            _count = 0;
            _outCount = 0;
            // "000" matches how D3 formats a count of zero.
            _countText.text = "000";
            _outCountText.text = "000" ;
        });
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
