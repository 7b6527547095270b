/*
 * Turns hits reported by the EventTarget into button presses. A hit from a "draw_root"-tagged body
 * that has not hit before shows the pressed sprite, disables the button and raises
 * onButtonPressed. After pressTime seconds it restores the idle sprite and removes its own
 * disable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(EventTarget))]
public class SGButton : MonoBehaviour
{
    // ボタンが押されたときのイベント
    public event Action onButtonPressed;

    // 非アクティブ要求
    private int mUnActiveRequest;
    // アクティブ要求
    public bool IsActive 
    {
        get { return mUnActiveRequest == 0; }
        // Each false adds one disable request and each true removes one, floored at zero: two
        // falses then one true leave 1 (inactive), a second true gives 0 (active), and further
        // trues stay at 0.
        set 
        { 
            mUnActiveRequest += (value ? -1 : 1);
            if(mUnActiveRequest < 0)
            {
                mUnActiveRequest = 0;
            }
        }
    }

    // ボタンが再度押せる状態になるまでの時間
    public float pressTime;
    // ボタンが押せる状態のスプライト
    public Sprite onIdleSprite;
    // ボタンが押されたときのスプライト
    public Sprite onPressedSprite;

    // 衝突イベント
    private EventTarget mEvent = null;

    // 衝突したオブジェクトのID
    private List<int> mHitted;

    // アクション初期化
    public void ResetAction()
    {
        mUnActiveRequest = 0;
        mHitted.Clear();
    }

    private void Start()
    {
        // プレイ中のみ
        if(!ExtendUtil.IsInGame()) return;
        // Outside play nothing is set up. The empty handler added below keeps onButtonPressed
        // non-null, so raising it with no subscribers does not throw.
        mHitted = new List<int>();
        // ダミー
        this.onButtonPressed += ()=>{};
        this.mEvent = this.gameObject.GetComponent<EventTarget>();
        this.mEvent.AddOnHitAction(OnCollisionEnterAction);
    }

    // 衝突イベントハンドラ。
    private void OnCollisionEnterAction(Collision2D pCollision)
    {
        var _object = pCollision.collider.gameObject.GetRigidbody().gameObject;
        // The object is recorded even while the button is inactive, so a body that touches it
        // during a cooldown can never press it until ResetAction clears the list.
        if(!this.IsValidToPress(_object)) return;
        // リストに追加
        this.mHitted.Add(_object.GetInstanceID());
        // まだ衝突検出中は以下のロジックを実行しない。
        if(!IsActive) return;
        // UI初期化処理の前に参照を作る
        var _renderer = this.gameObject.GetComponent<SpriteRenderer>();
        // 衝突時画像差し替え
        _renderer.sprite = onPressedSprite;
        // 無効にしないと評価回数が増加する
        IsActive = false;
        // ボタンを再度押せるようになるまで待機
        this.StartCoroutine(OnPressWait(pressTime, ()=>
        {
            // 初期画像に戻す
            _renderer.sprite = this.onIdleSprite;
            // 再度押せるように
            IsActive = true;
        }));
        // ボタンが押されたイベントを実行
        this.onButtonPressed();
    }

    // 衝突したオブジェクトがボタンを押していいオブジェクトである条件
    private bool IsValidToPress(GameObject pObject)
    {
        bool[] _conditions = 
        {
            // タグが付いている
            pObject.tag.Equals("draw_root"),
            // 同じオブジェクトによって連続的にボタンを押さないように数値を保持する
            this.mHitted.IndexOf(pObject.GetInstanceID()) == -1,
        };
        foreach(bool _condition in _conditions)
        {
            if(!_condition) return false;
        }
        return true;
    }

    // 一定時間待機
    private IEnumerator OnPressWait(float pTime, Action pCallback)
    {
        yield return new WaitForSeconds(pTime);
        pCallback();
    }
}
