/*
 * Clears when a clear_target object touches all four colliders in an order where each step goes to
 * a neighbour on the ring 0-1-2-3-0. One element on this object, with AllDeleteColliderEvents
 * called on it, holds the result in the judge manager. Each collider's second callback records
 * touched indices in a shared list, and a repeated index empties the list. Collider 3's first
 * callback judges the full list and then empties it. Reset also empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Question847 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question847_Collision";
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();
        QuestionElement _element = QuestionElement.Create(gameObject);
        _element.AllDeleteColliderEvents();
        judgeManager.AddElement(_element);

        // The array order fixes each collider's index: collider0 is 0 through collider3 is 3.
        GameObject[] _colliders = new GameObject[]{GameObject.Find("collider0"),
                                                    GameObject.Find("collider1"),
                                                    GameObject.Find("collider2"),
                                                    GameObject.Find("collider3")};

        // Indices of colliders touched by a clear_target object, in touch order, shared by all
        // four colliders' callbacks.
        List<int> _hitted = new List<int>();
        for(int i =0 ; i < _colliders.Length;i++)
        {
            // This is a per-iteration copy of i; the lambdas capturing i itself would all see the
            // loop's final value.
            int _number = i;
            EventTarget _eventTarget = _colliders[i].AddComponent<EventTarget>();
            _eventTarget.AddOnHitAction
            (
                (Collider2D collider)=>
                {
                    // _hitされた数字が配列から１つ以上離れていたらリセットする

                    if(_number == 3 && _hitted.Count == _colliders.Length)
                    {
                        // Counts adjacent consecutive pairs; four entries give three pairs.
                        int count = 0;
                        for(int j = 0; j < _hitted.Count - 1;j++)
                        {
                            int diff = 0;
                            diff = Mathf.Abs(_hitted[j] - _hitted[j + 1]);
                            // ３と０を特別扱いにする
                            if(diff == _colliders.Length - 1){
                                // A diff of 3 can only come from 0 and 3, so that pair counts as
                                // neighbours on the ring.
                                diff = 1;
                            }
                            if(diff == 1){
                                count++;
                            }
                        }
                        // For example, 2,1,0,3 gives diffs 1,1,3 (counted as 1), so count is 3 and
                        // IsClear is true. 0,2,1,3 gives diffs 2,1,2, so count is 1 and IsClear is
                        // false. A failed check therefore also overwrites an earlier true.
                        _element.IsClear = (count == _hitted.Count - 1);
                        // ついでにリセット
                        _hitted.Clear();
                    }
                },

                (Collider2D collider)=>
                {
                    GameObject go = collider.gameObject;
                    if(!go.tag.Equals("clear_target")){return;}
                    
                    // 既に触られた数字なら無視
                    if(_hitted.Contains(_number)){
                        // もしくは一度リセットする
                        _hitted.Clear();
                        return;
                    }
                    // Because a repeat empties the list, it only ever holds distinct indices, so a
                    // count of four means all four colliders were touched.
                    _hitted.Add(_number);
                }
            );
        }

        RegisterResetDelegate(()=>{
            _hitted.Clear();
        });
    }
	
	// Update is called once per frame
	protected override void Update () {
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
