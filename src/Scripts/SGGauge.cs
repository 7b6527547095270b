/*
 * Drives a meter by setting its x scale to maxSize times a ratio, so a ratio of 0.4 with maxSize 5
 * gives x 2. The change is either animated over 0.3 seconds through AnimationNode or applied
 * instantly with the callback run at once.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(AnimationNode))]
public class SGGauge : MonoBehaviour
{
    // SGGaugeが制御するオブジェクトのXサイズ
    public float maxSize;
    // 親スクリプトのアニメーション関数の参照
    private AnimationNode mAnimation;

    private void Awake()
    {
        // 参照取得
        this.mAnimation = this.gameObject.GetComponent<AnimationNode>();
    }

    // リセットの時はpIsAnimateにfalseを渡してインスタントに反映する
    public void Set(float pRatio, bool pIsAnimate, Action pCallback)
    {
        // スケール変更
        var _value = new Vector3(this.maxSize * pRatio, 1.0f, 1.0f);
        // 現在動いているアニメーションをキャンセル
        this.mAnimation.ClearAnimation();
        // リセット時じゃなければ
        if(pIsAnimate)
        {
            // アニメーションを使用して値を変える
            this.mAnimation.AnimateScale(_value, 0.3f, pCallback);
        }
        else
        {
            // インスタントにメーターを動かす。
            this.gameObject.transform.localScale = _value;
            // 次の命令を遂行させるためにコールバック呼び出し
            pCallback();
        }
    }

    // 初期化
    public void ResetAction()
    {
        this.mAnimation.ClearAnimation();
    }
}
