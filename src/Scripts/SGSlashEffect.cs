/*
 * Plays one slash effect instance. Play moves it onto the target, fires Start on every Animator
 * found by GetComponentList, and subscribes a per-frame listener through the EventTarget that
 * deactivates the object once the animation has run. ResetAction fires Reset and unsubscribes.
 */
using UnityEngine;

[RequireComponent(typeof(EventTarget))]
public class SGSlashEffect : MonoBehaviour
{
    private Animator[] mAnimators = null;
    private EventTarget eventTarget = null;
    private bool mIsEffectStarted;

    private void Awake()
    {
        this.mAnimators = this.gameObject.GetComponentList<Animator>();
        this.eventTarget = this.gameObject.GetComponent<EventTarget>();
    }

    public void Play(GameObject pTarget)
    {
        this.gameObject.transform.position = pTarget.transform.position;
        foreach(var _now in this.mAnimators)
        {
            _now.SetTrigger("Start");
        }
        this.eventTarget.AddOnUpdateDelegate(this.UpdateListener);
    }

    public void ResetAction()
    {
        foreach(var _now in this.mAnimators)
        {
            _now.SetTrigger("Reset");
        }
        this.eventTarget.RemoveOnUpdateEvent(this.UpdateListener);
    }

    private void UpdateListener(int pFrame)
    {
        // The listener first waits until every animator is in Slash, then until every one is in
        // idle. The flag keeps an idle state seen before Slash from counting, so the object is not
        // hidden before the slash has played.
        int _startCount = 0;
        // まだエフェクト再生開始判定がなされていない場合実行。
        if(!mIsEffectStarted)
        {
            foreach(var _now in this.mAnimators)
            {
                var _state = _now.GetCurrentAnimatorStateInfo(0);
                // アニメーターの現在のアニメーションがSlashであるかどうか。
                if(_state.IsName("Slash"))
                {
                    _startCount++;
                }
            }
            // 全てのアニメーションフェーズがSlashならば
            if(_startCount == this.mAnimators.Length)
            {
                mIsEffectStarted = true;
            }
        }

        _startCount = 0;
        foreach(var _now in this.mAnimators)
        {
            // アニメーターの現在のアニメーションがidleであるかどうか。
            if(_now.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                _startCount++;
            }
        }
        // 全てのアニメーションフェーズがidleであるかどうか。
        if(_startCount == this.mAnimators.Length && mIsEffectStarted)
        {
            mIsEffectStarted = false;
            this.eventTarget.RemoveOnUpdateEvent(this.UpdateListener);
            // Deactivation lets SGSlashEffector hand this object out again.
            this.gameObject.SetActive(false);
        }
    }
}
