/*
 * Records bodies that hit the coin during its first ten Update frames and calls
 * IgnoreChildlenCollisions on each with the coin. It also registers a reset with the quest_main
 * QuestionBase that repeats those calls with false and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(EventTarget))]
public class SGCoin : MonoBehaviour
{
    // 獲得時の通知を行うクラス
    private EventTarget mEvent = null;
    // データ取得後の描いている猶予を持つためのカウンター
    private int mCount;
    // 衝突したオブジェクト
    private List<GameObject> mHitted;

    // プール初期化
    public void Init()
    {
        this.mCount = 0;
    }

    private void Start()
    {
        // プレイ中のみ
        if(!ExtendUtil.IsInGame()) return;
        mHitted = new List<GameObject>();
        var _question = GameObject.FindGameObjectWithTag("quest_main");
        this.mEvent = this.GetComponent<EventTarget>();
        this.mEvent.AddOnHitAction((Collision2D pCollision)=>
        {
            // コイン獲得処理開始から一定時間たったらスルー
            if(this.mCount >= 10)
            {
                return;
            }
            // 獲得したオブジェクトを子に持つオブジェクトとの判定をスルー
            pCollision.gameObject.IgnoreChildlenCollisions(this.gameObject);
            this.mHitted.Add(pCollision.gameObject);
        });
        _question.GetComponent<QuestionBase>()
                   .RegisterResetDelegate(this.ResetAction);
    }

    private void ResetAction()
    {
        // コイン獲得時に判定を一時的に無効にしたオブジェクトを元に戻す
        foreach(var _now in mHitted)
        {
            _now.IgnoreChildlenCollisions(this.gameObject, false);
        }
        mHitted.Clear();
    }

    private void Update()
    {
        this.mCount++;
    }
}
