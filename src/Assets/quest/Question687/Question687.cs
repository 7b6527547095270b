/*
 * Runs a zero-gravity placement question. Each check_target part that touches the clear_target
 * trigger is frozen, loses its collider, and is animated into the next slot object named _c0, _c1
 * and so on. When the last part finishes moving, the element is marked clear, and the game clear
 * is then held back for one second with input blocked. Reset delegates restore each part's
 * collider, kinematic flag and animation, and set the slot counter back to zero.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Question687 : QuestionBase {

	private const string COLLISION = "Question687_Collision";

	protected override void Start()
	{
		base.Start ();

		SingletonScript<GravityManagerScript>.Instance.SetGravity (GravityManagerScript.Gravity.ZERO_GRAVITY);

        var _manager = QuestionJudgeManager.Create();
        _manager.SetTextPosition(new Vector2(3.19f, 0.0f));

        //クリアポジション
        var _clearPoint = GameObject.FindGameObjectWithTag("clear_target");
        var _parts = GameObject.FindGameObjectsWithTag("check_target");

        QuestionElement _element = QuestionElement.Create(_clearPoint, EventTarget.CollisionType.TRIGGER_ENTER, false);
		_element.AllDeleteColliderEvents ();

        for (int i = 0; i < _parts.Length; i++)
        {
            GameObject _obj = _parts[i];
            GameObject _root = _obj.GetRigidbody().gameObject;
            _root.AddComponent<AnimationNode>();
            // The starting isKinematic is captured per part so that reset can restore it, because
            // a hit forces it to true.
            bool _isKinematic = _obj.GetRigidbody().isKinematic;

            RegisterResetDelegate(() =>
            {
                _obj.GetComponent<Collider2D>().enabled = true;
                _obj.GetRigidbody().isKinematic = _isKinematic;
                _root.GetComponent<AnimationNode>().ClearAnimation();
            });
        }

        int _count = 0;
        _element.AddOnHitAction((Collider2D pCollider) =>
        {
            if (pCollider.gameObject.tag.Equals("check_target"))
            {
                // _count is read before it is incremented. With three parts, they go to _c0, _c1
                // and _c2 in hit order, and the third hit sets IsClear when its 0.5 second move
                // ends.
                GameObject _clearPosition = GameObject.Find("_c" + _count);
                _count++;
                var _rigid = pCollider.gameObject.GetRigidbody();
                var _node = _rigid.gameObject.GetComponent<AnimationNode>();
                _rigid.isKinematic = true;
                // Disabling the collider stops the same part from being counted a second time.
                pCollider.gameObject.GetComponent<Collider2D>().enabled = false;

                Action _endCallback = () =>
                {

                };

                if (_count == _parts.Length)
                {
                    _endCallback = () =>
                    {
                        _element.IsClear = true;
                    };
                }

                _node.AnimateRotation(new Vector3(0f, 0f, 0f), 0.5f);
                _node.AnimatePosition(_clearPosition.transform.position, 0.5f, _endCallback);
            }
        });

        _manager.RegisterOnGameClearDelegate(() =>
        {
            // PreventGameClear holds the clear back. After WaitTime's one second, input is
            // restored and GameClear runs.
            _manager.PreventGameClear();
            SetIsReceiveInput(false);
            StartCoroutine(WaitTime(1.0f, () =>
            {
                SetIsReceiveInput(true);
                GameClear();
            }));

        });

        RegisterResetDelegate(() =>
        {
            _count = 0;
        });

        _manager.AddElement(_element);
	}

    IEnumerator WaitTime(float pTime , Action pCallback)
    {
        yield return new WaitForSeconds(pTime);
        pCallback();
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
