/*
 * Fans Unity's 2D physics messages and the JellySprite equivalents out to lists of registered
 * callbacks, and also calls update listeners each frame and reset listeners from Reset.
 * Collision-enter dispatch can be delayed: the collision is saved and sent from Update two frames
 * later, with a newer collision flushing the pending one first. The Add and Remove methods edit
 * the lists through shared helpers, and all dispatch goes through CallEventListeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventTarget : MonoBehaviour
{
    /// <summary>
    /// Names the four physics events; only the three aliases below are exposed as constants.
    /// </summary>
    public enum CollisionType {
        COLLISION_ENTER,
        COLLISION_EXIT,
        TRIGGER_ENTER,
        TRIGGER_EXIT,
    };
    // 旧EventTargetBase.CollisionTypeの別名で書かれた呼び出し用
    public const CollisionType COLLISION_ENTER = CollisionType.COLLISION_ENTER;
    public const CollisionType TRIGGER_ENTER = CollisionType.TRIGGER_ENTER;
    public const CollisionType TRIGGER_EXIT = CollisionType.TRIGGER_EXIT;
    /// <summary>
    /// When true, collision-enter listeners run from Update instead of directly from
    /// OnCollisionEnter2D.
    /// </summary>
    public bool isDelayCollisionEnter;

    /// <summary>
    /// The pending collision waiting for delayed dispatch, or null when none is waiting.
    /// </summary>
    private Collision2D savedCollision;

    /// <summary>
    /// Frames left before the pending collision is sent; -1 means no delayed dispatch is pending.
    /// </summary>
    private int collisionDelayCount = -1;

    /// <summary>
    /// Counts Update calls; passed to update listeners and never reset, not even by Reset.
    /// </summary>
    private int frameCounter;

    //コリジョン時にコールするイベントのリストを保持しておく
    private List<Action<Collision2D>> onCollisionEnterEvents = new List<Action<Collision2D>>();
    private List<Action<Collision2D>> onCollisionExitEvents = new List<Action<Collision2D>>();
    //トリガー時にコールするイベントのリストを保持しておく
    private List<Action<Collider2D>> onTriggerEnterEvents = new List<Action<Collider2D>>();
    private List<Action<Collider2D>> onTriggerExitEvents = new List<Action<Collider2D>>();
    //リセット時にコールするイベントのリスト
    private List<Action<int>> onResetEvents = new List<Action<int>>();
    //毎フレーム時間でコールするイベントのリスト
    private List<Action<int>> onUpdateEvents = new List<Action<int>>();

    //--------------- 登録関数 -------------------------

    public void AddOnHitAction(Action<Collision2D> pEnterDelegate, Action<Collision2D> pExitDelegate)
    {
        // The exit list gets its own entry, so enter and exit must each be removed separately
        // later.
        AddDelegate<Collision2D>(onCollisionEnterEvents, pEnterDelegate);
        AddDelegate<Collision2D>(onCollisionExitEvents, pExitDelegate);
    }
    /// <summary>
    /// The overload is chosen by the delegate's parameter type: Collider2D delegates go to the
    /// trigger lists, Collision2D delegates to the collision lists.
    /// </summary>
    public void AddOnHitAction(Action<Collider2D> pEnterDelegate, Action<Collider2D> pExitDelegate)
    {
        AddDelegate<Collider2D>(onTriggerEnterEvents, pEnterDelegate);
        AddDelegate<Collider2D>(onTriggerExitEvents, pExitDelegate);
    }
    public void AddOnHitAction(Action<Collision2D> pEnterDelegate)
    {
        AddDelegate<Collision2D>(onCollisionEnterEvents, pEnterDelegate);
    }
    public void AddOnHitAction(Action<Collider2D> pEnterDelegate)
    {
        AddDelegate<Collider2D>(onTriggerEnterEvents, pEnterDelegate);
    }
    public void AddOnResetAction(Action<int> pDelegate)
    {
        AddDelegate<int>(onResetEvents, pDelegate);
    }
    public void AddOnUpdateDelegate(Action<int> pDelegate)
    {
        AddDelegate<int>(onUpdateEvents, pDelegate);
    }

    //--------------- 削除関数 ------------------------
    public virtual void AllDeleteColliderEvents()
    {
        // Only the four physics lists are cleared; reset and update listeners stay registered.
        onCollisionEnterEvents.Clear();
        onCollisionExitEvents.Clear();
        onTriggerEnterEvents.Clear();
        onTriggerExitEvents.Clear();
    }
    /// <summary>
    /// Returns the index the delegate had before removal, or -1 if it was not registered.
    /// </summary>
    public int RemoveCollisionEnterEvent(Action <Collision2D> pDelegate)
    {
        return RemoveDelegate<Collision2D>(onCollisionEnterEvents, pDelegate);
    }
    public int RemoveCollisionExitEvent(Action<Collision2D> pDelegate)
    {
        return RemoveDelegate<Collision2D>(onCollisionExitEvents, pDelegate);
    }
    public int RemoveTriggerEnterEvent(Action <Collider2D> pDelegate)
    {
        return RemoveDelegate<Collider2D>(onTriggerEnterEvents, pDelegate);
    }
    public int RemoveTriggerExitEvent(Action <Collider2D> pDelegate)
    {
        return RemoveDelegate<Collider2D>(onTriggerExitEvents, pDelegate);
    }
    public void AllDeleteOnResetEvents()
    {
        onResetEvents.Clear();
    }
    public int RemoveOnRestEvent(Action<int> pDelegate)
    {
        return RemoveDelegate<int>(onResetEvents, pDelegate);
    }
    public void AllDeleteOnUpdateEvents()
    {
        onUpdateEvents.Clear();
    }
    public int RemoveOnUpdateEvent(Action <int> pDelegate)
    {
        return RemoveDelegate<int>(onUpdateEvents, pDelegate);
    }

    //--------------- Unity System -------------------

    void Update()
    {
        // Listeners see 0 on the first frame, because the counter is incremented after the call.
        CallEventListeners<int>(onUpdateEvents, frameCounter);
        frameCounter++;
        // Trace: an enter sets the count to 1; the next Update lowers it to 0, and the Update
        // after that dispatches, clears savedCollision and leaves -1.
        if (isDelayCollisionEnter && savedCollision != null && collisionDelayCount >= 0)
        {
            if (collisionDelayCount == 0)
            {
                CallEventListeners<Collision2D>(onCollisionEnterEvents, savedCollision);
                savedCollision = null;
            }
            collisionDelayCount--;
        }
    }

    /// <summary>
    /// Unity's editor also calls a method named Reset when the component is added or reset, so
    /// reset listeners can run then too.
    /// </summary>
    public  virtual void Reset() {
        // Reset listeners always receive 0.
        CallEventListeners<int>(onResetEvents, 0);
        collisionDelayCount = -1;
        savedCollision = null;
    }

    //-------------- 2D当たり判定 --------------------　

    void OnTriggerEnter2D(Collider2D pCollider) { CallEventListeners<Collider2D>(onTriggerEnterEvents, pCollider); }
    void OnTriggerExit2D(Collider2D pCollider) { CallEventListeners<Collider2D>(onTriggerExitEvents, pCollider); }
    /// <summary>
    /// With delay on, a collision arriving while one is still pending sends the pending one at
    /// once, so neither is lost; the new one then starts a fresh delay.
    /// </summary>
    void OnCollisionEnter2D(Collision2D pCollision) {
        if (isDelayCollisionEnter)
        {
            if (savedCollision != null && collisionDelayCount >= 0)
            {
                CallEventListeners<Collision2D>(onCollisionEnterEvents, savedCollision);
            }
            savedCollision = pCollision;
            collisionDelayCount = 1;
        } else
        {
            CallEventListeners<Collision2D>(onCollisionEnterEvents, pCollision);
        }
    }
	
	void OnCollisionExit2D(Collision2D pCollision) { CallEventListeners<Collision2D>(onCollisionExitEvents, pCollision); }
    /// <summary>
    /// Jelly messages are unwrapped to their plain Collider2D or Collision2D and share the same
    /// lists as the built-in messages.
    /// </summary>
    void OnJellyTriggerEnter2D(JellySprite.JellyCollider2D pCollider) { CallEventListeners<Collider2D>(onTriggerEnterEvents, pCollider.Collider2D); }
    void OnJellyTriggerExit2D(JellySprite.JellyCollider2D pCollider) { CallEventListeners<Collider2D>(onTriggerExitEvents, pCollider.Collider2D); }
    void OnJellyCollisionEnter2D(JellySprite.JellyCollision2D pCollision) { CallEventListeners<Collision2D>(onCollisionEnterEvents, pCollision.Collision2D); }
    void OnJellyCollisionExit2D(JellySprite.JellyCollision2D pCollision) { CallEventListeners<Collision2D>(onCollisionExitEvents, pCollision.Collision2D); }
    
    //------------- --------------------------------
    protected void CallEventListeners<T>(List<Action<T>> pList, T pParam)
    {
        //登録イベントをすべて呼ぶ
        int count = pList.Count;
        // The count is read once, so a listener added during dispatch is not called until the next
        // dispatch.
        for (int i = 0; i < count; i++)
        {
            pList[i](pParam);
        }
    }
    protected void AddDelegate<T>(List<Action<T>> pList, Action<T> pDelegate) {
        pList.Add(pDelegate);
    }

    /// <summary>
    /// Only the first matching delegate is removed, so a delegate added twice needs two removals.
    /// </summary>
    protected int RemoveDelegate<T> (List<Action<T>> pList, Action<T> pDelegate) { //-1の場合は見つけられなかったよ
        int retIdx = pList.IndexOf(pDelegate);
        if (retIdx >= 0) pList.Remove(pDelegate);
        return retIdx;
    }
}
