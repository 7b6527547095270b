/*
 * Sets zero gravity and builds two kinds of judge elements. Each check_target gets a trigger-exit
 * element that freezes the object when it clears and is unfrozen again on reset. The single
 * clear_target area starts out clear. It stays clear only while no drawn object, meaning a
 * collider whose parent is tagged draw_root, overlaps it. Overlapping objects are tracked by
 * instance ID in a list that the reset delegate empties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question676 : QuestionBase {

	const string COLLISION = "Question676_Collision";

	protected override void Start()
	{
		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.ZERO_GRAVITY);
		base.Start ();

        var manager = QuestionJudgeManager.Create ();

        var _objs = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < _objs.Length; i++)
        {
            // The false argument differs from the area element set up below, which is given an
            // explicit default clear state of true.
            QuestionElement _element = QuestionElement.Create(_objs[i], EventTarget.CollisionType.TRIGGER_EXIT, false);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");
            // _element is declared inside the loop, so each closure captures its own element
            // rather than the last one.
            _element.AddOnClearAction((GameObject pObject) =>
            {
                // Disabling the collider and making the rigidbody kinematic stops a cleared target
                // from moving or colliding any further.
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
                _element.gameObject.GetRigidbody().isKinematic = true;

            });
            // One reset delegate is registered per target, undoing exactly what its clear action
            // did.
            RegisterResetDelegate(() =>
            {
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
                _element.gameObject.GetRigidbody().isKinematic = false;
            });
            manager.AddElement(_element);
        }

        QuestionElement _areaElement = QuestionElement.Create(GameObject.FindGameObjectWithTag ("clear_target"));
        // The area's collider events are removed, so only the hit actions below decide whether it
        // is clear.
        _areaElement.AllDeleteColliderEvents();
        // The area counts as clear until a drawn object enters it.
        _areaElement.SetDafaultClearState(true);

        // Example: drawn objects A and B enter, giving [A, B] and IsClear false; A exits, leaving
        // [B], still false; B exits, leaving an empty list, and IsClear becomes true.
        List<int> _hitObjects = new List<int>();
        _areaElement.AddOnHitAction((Collider2D pCollider) =>
        {
            GameObject _parent = pCollider.gameObject;
            Transform _trans = _parent.transform.parent;
            // A collider without a parent cannot belong to a draw_root, so it is ignored.
            if(_trans == null )
            {     
                return;
            }
            GameObject _check = _trans.gameObject;
            if (_check.tag.Equals ("draw_root"))
            {
                // Checking the ID first means a repeated enter from the same object is counted
                // only once.
                if( _hitObjects.IndexOf(_parent.GetInstanceID()) == -1 )
                {
                    _hitObjects.Add(_parent.GetInstanceID());
                    _areaElement.IsClear = false;
                }
            }
        }, (Collider2D pCollider) =>
        {
            GameObject _parent = pCollider.gameObject;
            Transform _trans = _parent.transform.parent;

            if (_trans == null)
            {
                return;
            }
            GameObject _check = _trans.gameObject;
			if (_check.tag.Equals("draw_root"))
			{
                // An exit from an object that was never recorded is ignored, so it cannot empty
                // the list early.
                if( _hitObjects.IndexOf(_parent.GetInstanceID()) > -1 )
                {
                    _hitObjects.Remove(_parent.GetInstanceID());
                    if(_hitObjects.Count == 0)
                    {
                        _areaElement.IsClear = true;
                    }
                }
			}
        });

        RegisterResetDelegate(() =>
        {
            // Without this, IDs from the previous attempt would keep the area from becoming clear
            // again.
            _hitObjects.Clear();
        });

        manager.AddElement(_areaElement);
	}

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}
}
