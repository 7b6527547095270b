/*
 * Watches the object tagged check_target as it moves across a left target, a right target and a
 * centre target. Entries and exits on the two side targets are logged. When the object leaves the
 * centre, its element is marked clear if the first side it entered differs from the last side it
 * left. Otherwise the logs are wiped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary> [アプパスマン]が[indexA]→[indexC]→[indexB]を通ったらばクリア </summary>
public class Question1006 : QuestionBase
{
    private const string COLLISION = "Question1006_Collision";

    protected override void Start()
    {
        base.Start();

        var _manager = QuestionJudgeManager.Create();

        var _checkTarget = GameObject.FindGameObjectWithTag("check_target");

        var _colliders = new GameObject[]
        {
            GameObject.FindGameObjectWithTag("left_clear_target"),
            GameObject.FindGameObjectWithTag("right_clear_target"),
            GameObject.FindGameObjectWithTag("clear_target")

        };

        var _enterLog = new List<GameObject>();
        var _exitLog = new List<GameObject>();

        var _apppassManElement = QuestionElement.Create(_checkTarget);
        _apppassManElement.AllDeleteColliderEvents();
        _apppassManElement.AddOnHitAction(

            (Collider2D pCollider) =>
            {

                var _object = pCollider.gameObject;
                // IndexOf returns -1 for any object not in _colliders, so those hits are ignored.
                // Index 2 is the centre target.
                int _index = System.Array.IndexOf(_colliders, _object);
                if (_index == 0 || _index == 1) _enterLog.Add(_object);

            },

            (Collider2D pCollider) =>
            {
                var _object = pCollider.gameObject;
                int _index = System.Array.IndexOf(_colliders, _object);
                if (_index == 0 || _index == 1) _exitLog.Add(_object);

                else if (_index == 2)
                {
                    // Example: the object enters left, leaves left, enters right, leaves right,
                    // then leaves the centre. enterLog[0] is left and the last exit is right, so
                    // the element clears.
                    if (_enterLog.Count > 0 && _exitLog.Count > 0 && _enterLog[0] != _exitLog[_exitLog.Count - 1])
                    {
                        _apppassManElement.IsClear = true;
                    }
                    else
                    {
                        // A failed pass through the centre empties both logs, so the next attempt
                        // starts fresh.
                        _enterLog.Clear();
                        _exitLog.Clear();
                    }
                }

            }
        );
        _manager.AddElement(_apppassManElement);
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
