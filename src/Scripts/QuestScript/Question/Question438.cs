/*
 * Tracks one check_target object as it passes through two side zones and a central zone. It marks
 * the object clear when it leaves the central zone, but only if its first logged side entry
 * differs from its last logged side exit. The hit and exit callbacks share two lists that the
 * closure captures.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Question438 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question438_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

        GameObject _target = GameObject.FindGameObjectWithTag("check_target");
        // The array order sets the indices: 0 and 1 are the side zones and 2 is the central zone.
        // Array.IndexOf returns -1 for any other collider, and both callbacks ignore that.
        GameObject[] _colliders = {
            GameObject.FindGameObjectWithTag("left_clear_target"),
            GameObject.FindGameObjectWithTag("right_clear_target"),
            GameObject.FindGameObjectWithTag("clear_target")
        };

        List<GameObject> _enterLog = new List<GameObject>();
        List<GameObject> _exitLog = new List<GameObject>();

        QuestionElement _dolphinElement = QuestionElement.Create(_target);
        _dolphinElement.AllDeleteColliderEvents();
        _dolphinElement.AddOnHitAction((Collider2D pCollider) => {

            // 異なるクリア判定箇所に入ったらログをとる
            GameObject _coll = pCollider.gameObject;
            int _collIndex = Array.IndexOf(_colliders, _coll);
            // Only side zones are logged on entry, so entering the central zone records nothing.
            if(_collIndex == 0 || _collIndex == 1) {
                _enterLog.Add(_coll);
            }
        }, pCollider => {

            GameObject _coll = pCollider.gameObject;
            int _collIndex = Array.IndexOf(_colliders, _coll);

            // 左右抜けたら出たログをとる
            if(_collIndex == 0 || _collIndex == 1) {
                _exitLog.Add(_coll);
            }
            else if(_collIndex == 2 && _enterLog.Count > 0 && _exitLog.Count > 0) {
                // 最初に抜けた箇所と最後に抜けた箇所が違ったら
                // クリアフラグ建てる
                if(_enterLog[0] != _exitLog[_exitLog.Count - 1]) {
                    // Example: entries [left] and exits [left, right]. The first entry, left,
                    // differs from the last exit, right, so the flag is set.
                    _dolphinElement.IsClear = true;
                }
                else {
                    // Same side in and out, for example entries [left] and exits [left]. Both logs
                    // are wiped so the next pass is judged from scratch.
                    _enterLog.Clear();
                    _exitLog.Clear();
                }
            }
        });


        _judgeManager.AddElement(_dolphinElement);
    }

    protected override void Update() {

        base.Update();
    }

    public override bool CheckClear() {

        return m_GameClear;
    }

    public override void ResetQuestion() {

        base.ResetQuestion();

    }
}
