/*
 * Clears the question once every untagged collider touching the object tagged clear_target has
 * left it again. Two callbacks on that object's EventTarget keep a list of the touching objects:
 * the first adds an object and the second removes it. The QuestionElement registered with the
 * QuestionJudgeManager is marked clear when the list becomes empty. A reset delegate toggles the
 * collider and empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question1143 : QuestionBase
{
    private const string COLLISION = "Question1143_Collision";

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

        QuestionElement _element = QuestionElement.Create(gameObject);
        // Shared by both callbacks and the reset delegate through closure capture, so it lives as
        // long as they do.
        List<GameObject> _hittedList = new List<GameObject>();
        EventTarget _eventTarget = GameObject.FindGameObjectWithTag("clear_target").GetComponent<EventTarget>();
        _eventTarget.AddOnHitAction(
            (Collider2D collider) => {
                // Objects with any tag other than Untagged are ignored on both callbacks, so they
                // never block or trigger the clear.
                if (!collider.gameObject.tag.Equals("Untagged")) return;
                _hittedList.Add(collider.gameObject);
            },
            collider => {
                if (!collider.gameObject.tag.Equals("Untagged")) return;
                _hittedList.Remove(collider.gameObject);

                // 全ての図形が離れたらゲームクリア
                if(_hittedList.Count == 0)
                {
                    // With two shapes touching, the first removal leaves Count at 1 and nothing
                    // happens, and the second brings it to 0. The check also runs when an untagged
                    // object that was never added is removed while the list is already empty.
                    _element.IsClear = true;
                }
            }
        );

        Collider2D _collider = _eventTarget.gameObject.GetComponent<Collider2D>();
        _collider.enabled = false;
        _collider.enabled = true;

        _manager.AddElement(_element);
        RegisterResetDelegate(() => {
            _collider.enabled = false;
            _collider.enabled = true;
            // The list is emptied after the collider toggle, so entries kept from before the reset
            // are dropped.
            _hittedList.Clear();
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
