/*
 * Holds per-phase listener lists that TouchEventManager drives through OnTouchStart, OnTouchMove
 * and OnTouchEnd, passing the touch position in world coordinates. Subclasses can override those
 * methods, and the base versions call every listener registered for that phase in the order it was
 * added.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// タッチイベントの結果を受け取るオブジェクト用のクラス
/// </summary>
public class TouchEventNode : MonoBehaviour
{
    public enum TouchType
    {
        START = 0,
        MOVE,
        END,
        COUNT
    }

    /// <summary>
    /// 各タッチイベントの対象となる際に呼び出されるメソッド
    /// </summary>
    private List<System.Action<Vector2>>[] onTouchDelegate;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TouchEventNode()
    {
        // COUNT sizes the array, giving one list each for START, MOVE and END at their enum
        // indexes.
        onTouchDelegate = new List<System.Action<Vector2>>[(int)TouchType.COUNT];

        for (int i = 0; i < (int)TouchType.COUNT; ++i)
        {
            onTouchDelegate[i] = new List<System.Action<Vector2>>();
        }
    }

    /// <summary>
    /// タッチ開始時の処理
    /// </summary>
    public virtual void OnTouchStart(Vector2 pCoords)
    {
        CallEventListeners(onTouchDelegate[(int)TouchType.START], pCoords);
    }

    /// <summary>
    /// タッチ移動時の処理
    /// </summary>
    public virtual void OnTouchMove(Vector2 pCoords)
    {
        CallEventListeners(onTouchDelegate[(int)TouchType.MOVE], pCoords);
    }

    /// <summary>
    /// タッチ終了時の処理
    /// </summary>
    public virtual void OnTouchEnd(Vector2 pCoords)
    {
        CallEventListeners(onTouchDelegate[(int)TouchType.END], pCoords);
    }

    /// <summary>
    ///  指定したタッチ種別に対して処理を登録する
    /// </summary>
    public void AddTouchListener(TouchType pPhase, System.Action<Vector2> pListener)
    {
        if (pPhase <= TouchType.COUNT)
        {
            AddDelegate(onTouchDelegate[(int)pPhase], pListener);
        }
    }

    public void RemoveTouchListener(TouchType pPhase, System.Action<Vector2> pListener)
    {
        if (pPhase <= TouchType.COUNT)
        {
            RemoveDelegate(onTouchDelegate[(int)pPhase], pListener);
        }
    }

    /// <summary>
    /// 登録した処理を呼び出す
    /// </summary>
    private void CallEventListeners<T>(List<System.Action<T>> pList, T pCoords)
    {
        // Listeners run from a copy, so one that adds or removes listeners during the call does
        // not change the list being walked.
        System.Action<T>[] _listeners = pList.ToArray();
        int _count = _listeners.Length;

        for (int i = 0; i < _count; ++i)
        {
            _listeners[i](pCoords);
        }
    }

    /// <summary>
    /// 処理をリストに登録する
    /// </summary>
    private void AddDelegate<T>(List<T> pList, T pDelegate)
    {
        pList.Add(pDelegate);
    }

    /// <summary>
    /// 処理をリストから削除する
    /// </summary>
    private void RemoveDelegate<T>(List<T> pList, T pDelegate)
    {
        // The same delegate may be added more than once; a removal takes out only its first match,
        // and a delegate that was never added is ignored.
        int index = pList.IndexOf(pDelegate);
        if(index >= 0)
        {
            pList.Remove(pDelegate);
        }
    }
}
