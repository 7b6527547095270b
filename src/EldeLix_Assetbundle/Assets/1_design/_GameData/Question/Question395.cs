/*
 * Adds to a counting judge manager a rightward-ray check for collider0 through collider3 and a
 * rotation check for all five colliders. Each ray check is met when the next collider is found
 * first. When the manager reports a clear, the delegate resets drawing, prevents the manager's own
 * clear and runs ClearEffect. ClearEffect turns off input, animates the colliders and calls
 * GameClear only at the end of its animation chain.
 */
using System;
using UnityEngine;
using TalneLinCore;

public class Question395 : QuestionBase
{
    const string COLLISION = "Question395_Collision";

    public Question395()
    {
    }

    protected override void Start()
    {
        base.Start();
        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);

        for (int i = 0; i < 4; i++)
        {
            GameObject _collider = GameObject.Find("collider" + i);
            GameObject _target = GameObject.Find("collider" + (i + 1));

            QuestionElement _element = QuestionElement.Create(_collider);
            _element.AllDeleteColliderEvents();
            _element.AddOnUpdateDelegate((int pFrame) =>
            {
                // A ray is cast to the right from this collider on every update. For each hit, the
                // children of the hit transform are scanned for another object whose name contains
                // "collider".
                RaycastHit2D[] _rayCollider = Physics2D.RaycastAll(_element.gameObject.transform.position, Vector2.right);
                foreach (RaycastHit2D item in _rayCollider)
                {
                    Transform _parent = item.transform;
                    if (_parent.gameObject.Equals("draw_area"))
                        continue;

                    for (int j = 0; j < _parent.childCount; j++)
                    {
                        GameObject _child = _parent.GetChild(j).gameObject;

                        if (_child.Equals(_element.gameObject))
                            continue;

                        if (_child.name.IndexOf("collider") > -1)
                        {
                            // The first such child decides, and it must be the next collider; for
                            // example, collider0 needs collider1.
                            if (_child.Equals(_target))
                            {
                                _element.IsClear = true;
                            }
                            else
                            {
                                _element.IsClear = false;
                            }
                            return;
                        }
                    }
                    // A hit with no matching child sets false and the next hit is examined; with
                    // no hits at all, IsClear keeps its previous value.
                    _element.IsClear = false;
                }
            });

            _manager.AddElement(_element);

        }

        for (int i = 0; i < 5; i++)
        {
            QuestionElement _element = QuestionElement.Create(GameObject.Find("collider" + i));
            _element.AllDeleteColliderEvents();
            // Rotation between 0 and 10 is accepted, and CheckRotation is evaluated again on every
            // update.
            _element.SetClearRotationLimit(0f, 10f);
            _element.AddOnUpdateDelegate((int pFrame) =>
            {
                _element.IsClear = _element.CheckRotation();
            });

            _manager.AddElement(_element);
        }

        _manager.RegisterOnGameClearDelegate(() =>
        {
            SingletonScript<PhysicsDrawManagerScript>.Instance.Reset();
            _manager.PreventGameClear();
            ClearEffect();
        });
    }

    void ClearEffect()
    {
        SetIsReceiveInput(false);
        GameObject[] _rabbitObjects = new GameObject[] {
            GameObject.Find("Fo"),
            GameObject.Find("u"),
            GameObject.Find("r"),
            GameObject.Find("Ga"),
            GameObject.Find("mer"),
        };
        for (int i = 0; i < 5; i++)
        {
            // The animated object is the one that owns the collider's rigidbody. Making it
            // kinematic and turning off its colliders keeps physics from moving it during the
            // animation.
            GameObject _object = GameObject.Find("collider" + i).GetRigidbody().gameObject;
            GameObject _trans = _rabbitObjects[i];
            _object.GetComponent<Rigidbody2D>().isKinematic = true;
            Collider2D[] _allColliders = _object.GetComponentList<Collider2D>();
            foreach (Collider2D item in _allColliders)
            {
                item.enabled = false;
            }
   
            AnimationNode _anim = _object.AddComponent<AnimationNode>();
            _anim.AnimatePosition(_trans.transform.localPosition, 1f);
            _anim.AnimateRotation( new Vector3(0,0,720),1f);
            // Scale rises to 5 over 0.8, falls back to 1 over 0.2, then holds at 1 for 0.6, so
            // input returns and GameClear runs after a total of 1.6.
            _anim.AnimateScale(new Vector2(5,5), 0.8f, () =>
            {
                _anim.AnimateScale(Vector2.one, 0.2f, () =>
                {
                    _anim.AnimateScale(Vector2.one, 0.6f, () =>
                    {
                        SetIsReceiveInput(true);
                        GameClear();
                    });
                });
            });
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
