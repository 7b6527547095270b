/*
 * Sets up a trigger on the clear_target that receives the number of check_target objects. Each
 * other target gets a check that runs on every update and is clear only while its numbered
 * predecessor is the first other target its ray hits and sits above it. Every target also gets a
 * line joint with a maximum distance of 3.
 */
using System;
using UnityEngine;
using TalneLinCore;
using UnityEngine.SceneManagement;

public class Question390 : QuestionBase
{
    const string COLLISION = "Question390_Collision";

    public Question390()
    {
    }

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject[] targets = GameObject.FindGameObjectsWithTag("check_target");
        GameObject clearTarget = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement _collider = clearTarget.AddComponent<QuestionElement>();
        // The element receives targets.Length, so the value follows how many check_target objects
        // the scene holds when Start runs.
        _collider.Init(EventTarget.CollisionType.TRIGGER_ENTER, true, targets.Length);
        _collider.SetCompareAttribute(QuestionElement.CompareType.TAG, clearTarget.tag, "check_target");
        _manager.AddElement(_collider);

        for (int i = 0; i < targets.Length; i++)
        {
            AnchoredJointLineRenderer lineJoint = targets[i].AddComponent<AnchoredJointLineRenderer>();
            lineJoint.MaxDistance = 3f;
            // The first object returned by FindGameObjectsWithTag gets a joint but no raycast
            // element.
            if (i == 0)
                continue;
            QuestionElement _element = targets[i].AddComponent<QuestionElement>();
            _element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
            _element.AllDeleteColliderEvents();
            _element.AddOnUpdateDelegate((int pValue) =>
            {
                bool _flag = false;
                // Targets are paired by the number in their names: an object whose name yields 3
                // looks up the object named c2.
                int _value = _element.gameObject.name.GetIntFormString();
                GameObject _transform = GameObject.Find("c" + (_value - 1));
                Vector2 _pos = _element.gameObject.transform.position;
                Vector2 _dir = ((Vector2)_transform.gameObject.transform.position).GetVectorBetweenCoords(_pos);
                RaycastHit2D[] _allHit = Physics2D.RaycastAll(_pos,_dir);

                for (int index = 0; index < _allHit.Length; index++)
                {
                    Collider2D[] temp = _allHit[index].transform.gameObject.GetComponentList<Collider2D>();
                    if (temp.Length > 0)
                    {
                        GameObject _firstTarget = temp[0].gameObject;
                        // Only the first hit that is another check_target matters; the loop breaks
                        // there whether or not that hit is the predecessor.
                        if (_firstTarget.tag.Equals("check_target") &&
                            !_firstTarget.name.Equals(_element.gameObject.name))
                        {
                            if (_firstTarget.name.Equals(_transform.name))
                            {
                                // The predecessor counts only when this object has a smaller y,
                                // that is, sits lower.
                                if (_pos.y < _firstTarget.transform.position.y)
                                {
                                    _flag = true;
                                }
                            }
                            break;
                        }
                    }
                }

                // IsClear is recomputed on every update, so it returns to false as soon as the
                // arrangement breaks.
                _element.IsClear = _flag;

            });

            _manager.AddElement(_element);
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
