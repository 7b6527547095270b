/*
 * Holds the player's HP and experience and mirrors each onto SGGameController's hpGauge and
 * lvGauge as a fraction of hpMax or expMax. Setting Exp to more than expMax fills the gauge, and
 * its callback then triggers Lvup and keeps the excess. The gauge snaps to empty, and after 0.3
 * seconds HP is restored to full and the excess is animated in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SGPlayer : MonoBehaviour
{
    // 最大HP
    public float hpMax;
    // 最大EXP
    public float expMax;

    // HPプロパティを実装するためバッキングストレージ
    private float mHp;
    public float Hp
    {
        // HPプロパティの取得
        get {return this.mHp;}
        set
        {
            // 最大HP以下ならそのまま反映。最大HPを越える場合はsetter内で調整後に反映させる
            this.mHp = Mathf.Min(value, this.hpMax);
            // HPメーターにも反映
            this.UpdateHpGauge(this.mHp, true, ()=>{});
        }
    }

    // EXPプロパティを実装するためバッキングストレージ
    private float mExp;
    public float Exp
    {
        // Expオブジェクトのプロパティ取得
        get {return this.mExp;}
        set
        {
            // 最大経験地を越えるかどうかのチェック
            float _mod = 0.0f;
            // With expMax 100, a set of 110 stores 100 with _mod 10, and the level up runs only
            // after the fill animation ends. A set of exactly 100 leaves _mod 0 and gives no level
            // up.
            if(value >= this.expMax)
            {
                // 余った経験値計算
                _mod = value - this.expMax;
                this.mExp = this.expMax;
            }
            else
            {
                this.mExp = value;
            }
            // EXPメーターに反映
            this.UpdateExpGauge(this.mExp, true, ()=>
            {
                // 余った場合は追加の処理
                if(_mod > 0.0f)
                {
                    // LVアップ呼び出し
                    SGGameController.Instance.Lvup();
                    this.OverflowAction(_mod);
                }
            });
        }
    }

    // HP,EXPメーターを初期化する
    public void ResetAction()
    {
        // Stopping coroutines cancels a pending overflow wait, so HP is not refilled after the
        // reset.
        StopAllCoroutines();
        // HPメーターを最大に
        this.UpdateHpGauge(this.hpMax, false, ()=>{});
        // EXPメーターを0に
        this.UpdateExpGauge(0.0f, false, ()=>{});
        // HPプロパティ更新
        this.Hp = this.hpMax;
        // EXPプロパティ更新
        this.Exp = 0.0f;
        // HPゲージのアニメーションを停止
        SGGameController.Instance.hpGauge.ResetAction();
        // LVゲージのアニメーションを停止
        SGGameController.Instance.lvGauge.ResetAction();
    }

    // プレイヤーの状態を初期化
    private void Awake()
    {
        // HP初期化
        this.Hp = this.hpMax;
        // EXPを初期化
        this.Exp = 0.0f;
    }
    
    // 経験値が余った場合に呼ばれる関数
    private void OverflowAction(float pMod)
    {
        // mExp is set directly, bypassing the Exp setter, so the excess cannot trigger another
        // level up even if it reaches expMax.
        this.mExp = pMod;
        // 画面表示を一度リセットしたあとで
        this.UpdateExpGauge(0.0f, false, ()=>
        {
            // 少し待ってから
            StartCoroutine(this.Wait(0.3f, ()=>
            {
                // HPは初期化
                this.Hp = this.hpMax;
                // 余った経験値をメーターに反映
                this.UpdateExpGauge(this.mExp, true, ()=>{});
            }));
        });
    }

    // Hpの文字列表示変更とメーターの変更を同時に処理
    private void UpdateHpGauge(float pValue, bool pIsAnimate, Action pCallback)
    {
        SGGameController.Instance.hpGauge.Set(pValue / this.hpMax, pIsAnimate, pCallback);
    }

    // Expの文字列表示変更とメーターの変更を同時に処理
    private void UpdateExpGauge(float pValue, bool pIsAnimate, Action pCallback)
    {
        SGGameController.Instance.lvGauge.Set(pValue / this.expMax, pIsAnimate, pCallback);
    }

    // 一定時間待機
    private IEnumerator Wait(float pSec, Action pCallback)
    {
        yield return new WaitForSeconds(pSec);
        pCallback();
    }
}
