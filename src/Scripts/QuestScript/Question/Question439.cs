/*
 * Registers two elements on one judge manager. The first sits on right_clear_target and compares
 * tags on trigger entry. The second is a basket element that is clear only while every
 * check_target ball found at Start is inside it. Both basket callbacks share a captured list of
 * instance IDs: entry adds a ball, exit removes it, and the clear flag follows the count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Question439 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question439_Collision";


    protected override void Start() {

        base.Start();

        QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();
        GameObject _rightClear = GameObject.FindGameObjectWithTag("right_clear_target");
        QuestionElement _rightElement = _rightClear.AddComponent<QuestionElement>();
        _rightElement.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);
        _rightElement.SetCompareAttribute(QuestionElement.CompareType.TAG,_rightClear.tag,"quest_item");

        _judgeManager.AddElement(_rightElement);

        // カゴに全部入ったらクリア
        List<int> inBasket = new List<int>();


        // The ball count is fixed here at Start, so balls spawned later are not counted toward the
        // total.
        GameObject[] _balls = GameObject.FindGameObjectsWithTag("check_target");
        GameObject _basket = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement _basketElement = QuestionElement.Create(_basket);
        _basketElement.AllDeleteColliderEvents();
        _basketElement.AddOnHitAction((Collider2D pCollider) => {
            // 入ったボールに重複なければリストに入れる
            int _id = pCollider.gameObject.GetInstanceID();
            if(pCollider.gameObject.tag.Equals("check_target") && inBasket.IndexOf(_id) == -1) {
                inBasket.Add(_id);
                // 数が一致していたらクリアフラグ立てる
                if(inBasket.Count == _balls.Length) {
                    _basketElement.IsClear = true;
                }
            }
        }, pCollider => {
            // 出たボールがリストに入っていたら削除
            int _id = pCollider.gameObject.GetInstanceID();
            // Any tracked ball leaving clears the flag: for example, 3 in and then 1 out gives a
            // Count of 2 and IsClear false until it returns.
            if(pCollider.gameObject.tag.Equals("check_target") && inBasket.IndexOf(_id) > -1) {
                inBasket.Remove(_id);
                _basketElement.IsClear = false;
            }
        });

        _judgeManager.AddElement(_basketElement);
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
