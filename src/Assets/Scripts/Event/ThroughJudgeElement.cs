/*
 * Detects when an object tagged targetTag crosses from the head collider to the tail collider, or
 * the reverse, and raises onThroghEvents when it does. Start attaches two handlers to the
 * EventTarget on each of the area, head and tail colliders. The first handler records whether head
 * or tail was hit first; the second appends the collider type to a log and asks IsThrough whether
 * that log forms a crossing. A second-handler call from the area collider ends the attempt by
 * clearing the log and the first-entry state. A QuestionBase reset clears the same state and,
 * through mResetCounter, mutes the second handler until Update has run twice.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 通過判定用のコンポーネント
/// </summary>
public class ThroughJudgeElement : MonoBehaviour
{
    /// <summary>
    /// 内包するコライダーの種類
    /// </summary>
    public enum ColliderType
    {
        AREA = 0,
        HEAD,
        TAIL
    }

    /// <summary>
    /// 検出用の囲いコライダー
    /// </summary>
    public Collider2D area;

    /// <summary>
    /// 始端用の囲いコライダー
    /// </summary>
    public Collider2D head;

    /// <summary>
    /// 終端用の囲いコライダー
    /// </summary>
    public Collider2D tail;

    /// <summary>
    /// 対象のタグ
    /// </summary>
    public string targetTag;

    /// <summary>
    /// 検出用の囲いコライダーにコンポーネント付与
    /// </summary>
    private EventTarget mAreaEvent;

    /// <summary>
    /// 始端用の囲いコライダーにコンポーネント付与
    /// </summary>
    private EventTarget mHeadEvent;
    
    /// <summary>
    /// 終端用の囲いコライダーにコンポーネント付与
    /// </summary>
    private EventTarget mTailEvent;

    /// <summary>
    /// -1 means idle; the reset delegate sets it to 1 and Update counts it back down to -1, so the
    /// second handler in Start ignores hits for two Update calls after a reset.
    /// </summary>
    private int mResetCounter = -1;

    /// <summary>
    /// 最初に始端と終端のどちらに侵入したか判定用フラグ
    /// </summary>
    private ColliderType mFirstEntry;
    
    /// <summary>
    /// 通過判定用のログ
    /// </summary>
    private List<ColliderType> mHittedLog;

    /// <summary>
    /// 通過した際に呼び出されるメソッド
    /// </summary>
    private System.Action mOnThroughEvents;

    /// <summary>
    /// 通過した際に呼び出されるメソッドのイベント
    /// </summary>
    public event System.Action onThroghEvents
    {
        add
        {
            mOnThroughEvents += value;
        }

        remove
        {
            mOnThroughEvents -= value;
        }
    }
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ThroughJudgeElement()
    {
        mHittedLog = new List<ColliderType>();
        // An empty handler is always attached, so mOnThroughEvents is never null and can be
        // invoked without a check even after every subscriber is removed.
        mOnThroughEvents += delegate
        {
            return;
        };

        mFirstEntry = ColliderType.AREA;
    }

    /// <summary>
    /// 初期化メソッド
    /// </summary>
    void Start()
    {
        EventTarget[] colliders = 
        {
            area.gameObject.GetComponent<EventTarget>(),
            head.gameObject.GetComponent<EventTarget>(),
            tail.gameObject.GetComponent<EventTarget>()
        };

        for (int i = 0; i < colliders.Length; ++i)
        {
            EventTarget pTarget = colliders[i];
            // Index i maps to the enum value with the same number, so the array order area, head,
            // tail must match AREA = 0, HEAD, TAIL.
            ColliderType _type = (ColliderType)Enum.ToObject(typeof(ColliderType), i);

            pTarget.AddOnHitAction(
            (Collider2D pCollider) =>
            {
                if (_type == ColliderType.AREA)
                    return;

                if (!pCollider.gameObject.tag.Equals(targetTag))
                    return;

                // Only the first head or tail hit since the last clear is kept; later hits leave
                // mFirstEntry unchanged until it is set back to AREA.
                if (mFirstEntry != ColliderType.AREA)
                    return;

                mFirstEntry = _type;

                return;
            },
            (Collider2D pCollider) =>
            {
                if(mResetCounter > -1)
                    return;

                if (!pCollider.gameObject.tag.Equals(targetTag))
                    return;

                mHittedLog.Add(_type);

                // The check runs before the AREA clear below, so a crossing is judged on a log
                // that already includes this final area entry.
                if (IsThrough())
                    mOnThroughEvents();

                // A second-handler call from the area collider closes the attempt whether or not
                // it counted as a crossing, so the next attempt starts from an empty log.
                if(_type == ColliderType.AREA)
                {
                    mHittedLog.Clear();
                    mFirstEntry = ColliderType.AREA;
                }

                return;
            });
        }

        InitializeResetRoutine();
    }

    private void InitializeResetRoutine()
    {
        QuestionBase quest = UnityEngine.Object.FindObjectOfType<QuestionBase>();

        // default(ColliderType) is AREA, which here means that no head or tail hit has been
        // recorded yet.
        mFirstEntry = default(ColliderType);


        if (quest != null)
        {
            quest.RegisterResetDelegate( 
            delegate
            {
                mResetCounter = 1;
                mHittedLog.Clear();
                mFirstEntry = ColliderType.AREA;
            });
        }
    }

    bool IsThrough()
    {
        ColliderType begin = ColliderType.AREA, end = ColliderType.AREA;
        for (int i = 0; i < mHittedLog.Count; ++i)
        {
            if (mHittedLog[i] != ColliderType.AREA)
            {
                begin = mHittedLog[i];
                break;
            }
        }
        for (int i = mHittedLog.Count - 1; i >= 0; --i)
        {
            if (mHittedLog[i] != ColliderType.AREA)
            {
                end = mHittedLog[i];
                break;
            }
        }

        // begin and end are the first and last non-AREA entries; b0 requires them to differ and
        // the exit side to differ from the entry side. Example: log HEAD, TAIL, AREA with
        // mFirstEntry HEAD gives begin HEAD and end TAIL, so b0, b1 and b2 all hold and the method
        // returns true; log HEAD, HEAD, AREA fails b0.
        bool b0 = begin != end && (end != mFirstEntry);
        bool b1 = mHittedLog.IndexOf(ColliderType.HEAD) > -1 && mHittedLog.IndexOf(ColliderType.TAIL) > -1;
        // The log is never empty here because the caller adds an entry first; requiring AREA last
        // means a crossing is only reported on an area collider call.
        bool b2 = mHittedLog[mHittedLog.Count - 1] == ColliderType.AREA;

        return b0 && b1 && b2;
    }
    
    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        if(mResetCounter > -1)
            mResetCounter--;
    }
}
