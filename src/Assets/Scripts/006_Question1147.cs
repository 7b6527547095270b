/*
 * Fails the question as soon as any bomb explodes, and frees whatever was jointed to that bomb.
 * Start creates a QuestionElement on this object that begins cleared, then adds an EventTarget
 * whose per-frame delegate scans the bombs; a reset delegate undoes the joint changes, and the
 * element is registered with the QuestionJudgeManager last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question1147 : QuestionBase
{
    private const string COLLISION = "Question1147_Collision";

	protected override void Start()
	{
		base.Start();
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

		QuestionElement _element = QuestionElement.Create(gameObject);
        _element.SetDafaultClearState(true);
        // 分断したジョイントは記録しておく
        List<AnchoredJoint2D> _cuttedJointList = new List<AnchoredJoint2D>();
        // 爆発した爆弾も記録しておく
        List<BombObject> _explodedList = new List<BombObject>();

		// Joints and bombs are collected once here, so objects spawned later are neither watched
		// nor restored.
		AnchoredJoint2D[] _jointList = FindObjectsOfType<AnchoredJoint2D>();
		BombObject[] _bombList = FindObjectsOfType<BombObject>();

        EventTarget _eventTarget = gameObject.AddComponent<EventTarget>();
        _eventTarget.AddOnUpdateDelegate(n => {
            foreach(BombObject _bomb in _bombList)
            {
                // The exploded list makes each bomb handled once, not on every frame it stays
                // exploded.
                if(_bomb.IsExploded && !_explodedList.Contains(_bomb))
                {
                    _element.IsClear = false;
                    _explodedList.Add(_bomb);
                    Rigidbody2D _bombRigid = _bomb.gameObject.GetRigidbody();
                    foreach (AnchoredJoint2D _joint in _jointList)
                    {
                        // Every joint whose connected body is the exploded bomb's body is disabled
                        // and recorded.
                        if (_joint.connectedBody == _bombRigid)
                        {
                            _joint.enabled = false;
                            _cuttedJointList.Add(_joint);
                        }
                            
                    }
                }
            }
        });

        RegisterResetDelegate(() => {
            _cuttedJointList.Clear();
            _explodedList.Clear();
            // Re-enables every collected joint, including ones never cut, and forgets the exploded
            // bombs so they can fail the question again.
            foreach(AnchoredJoint2D _joint in _jointList)
            {
                _joint.enabled = true;
            }
        });
		_manager.AddElement(_element);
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
