/*
 * Tracks which check_target objects have touched both LeftCollider and RightCollider, and counts
 * such an object when it reaches the center collider. Three counted objects mark the center
 * element clear. The side callbacks only record instance IDs into shared lists, which the center
 * callback reads and prunes. A reset delegate empties every list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalneLinCore;

public class Question388 : QuestionBase
{
    const string COLLISION = "Question388_Collision";

    public Question388()
    {
    }

    protected override void Start()
    {
        base.Start();

        foreach (StandStillObject item in StandStillObject.InitAll("check_target"))
        {
            item.moveColor = m_Color;
        }

        QuestionJudgeManager collisionManager = QuestionJudgeManager.Create();
        // Slot 0 holds IDs seen by LeftCollider, slot 1 IDs seen by RightCollider, and slot 2 IDs
        // already counted at the center.
        List<int>[] _hitLog = new List<int>[3];
        for (int i = 0; i < _hitLog.Length; i++)
        {
            _hitLog[i] = new List<int>();
        }

        GameObject[] sideColliders = new GameObject[] {
            GameObject.Find("LeftCollider"),
            GameObject.Find("RightCollider")
        };

        for (int i = 0; i < sideColliders.Length; i++)
        {
            QuestionElement _sideElement = sideColliders[i].AddComponent<QuestionElement>();
            _sideElement.Init();
            _sideElement.AllDeleteColliderEvents();
            _sideElement.AddOnHitAction((Collider2D pCollider) =>
            {
                if (pCollider.gameObject.tag.Equals("check_target"))
                {
                    // Both side callbacks run this code, so the slot comes from the name of the
                    // object that owns the callback.
                    int index = _sideElement.gameObject.name.Equals("LeftCollider")?0:1;
                    int targetID = pCollider.gameObject.GetInstanceID();
                    // Each ID is stored once per side, so repeated touches add no duplicates.
                    if (_hitLog[index].IndexOf(targetID) == -1)
                    {
                        _hitLog[index].Add(targetID);
                    }
                }
            });
        }

        GameObject colliderObject = GameObject.Find("CenterCollider");
        QuestionElement _centerElement = colliderObject.AddComponent<QuestionElement>();
        _centerElement.Init();
        _centerElement.AllDeleteColliderEvents();
        _centerElement.AddOnHitAction((Collider2D pCollider) =>
        {

        }, (Collider2D pCollider) =>
        {
            if (pCollider.gameObject.tag.Equals("check_target"))
            {
                int targetID = pCollider.gameObject.GetInstanceID();
                bool alreadyFlag = _hitLog[2].IndexOf(targetID) > -1;
                bool leftFlag = _hitLog[0].IndexOf(targetID) > -1;
                bool rightFlag = _hitLog[1].IndexOf(targetID) > -1;

                // Example: an object that touched left, then right, and is new here gets counted;
                // one that touched only left goes to the else branch.
                if (!alreadyFlag && leftFlag != false && rightFlag != false)
                {
                    _hitLog[2].Add(targetID);
                    if (_hitLog[2].Count == 3)
                    {
                        _centerElement.IsClear = true;
                    }
                }
                else
                {
                    // Side records are dropped here, also for an already counted object, so that
                    // object must touch both sides again.
                    if(leftFlag)
                    {
                        _hitLog[0].Remove(targetID);
                    }
                    if(rightFlag)
                    {
                        _hitLog[1].Remove(targetID);
                    }
                }
            }
        });

        RegisterResetDelegate(() =>
        {
            foreach (List<int> item in _hitLog)
            {
                item.Clear();
            }
        });

        // Only the center element joins the manager; the side colliders affect clearing only
        // through the shared lists.
        collisionManager.AddElement(_centerElement);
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
