/*
 * Holds event IDs in a first-in-first-out queue and sends each one to every registered listener.
 * Callers put events in with QueueEvent, and each frame's Update drains the queue. Passing
 * dispatchNow drains the queue at once instead. AddListener ignores null and duplicate listeners.
 * The object survives scene loads, and any copy other than the shared Instance destroys itself in
 * Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベントパッシング用マネージャー
/// </summary>
public class EZEventManagerScript : SingletonScript<EZEventManagerScript>
{
    /// <summary>
    /// 汎用的イベントを定義
    /// </summary>
    public enum EventID
    {
        NICOLIVE_STARTING,
        NICOLIVE_FINISHED,
    }


    /// <summary>
    /// 単一のスレッドから呼ばれる前提なのでスレッドセーフである必要がない
    /// </summary>
    private class QueueRequest
    {
        public readonly EventID eventId;
        public QueueRequest(EventID eventId)
        {
            this.eventId = eventId;
        }
    }
    
    private readonly Queue<QueueRequest> queue = new Queue<QueueRequest>();


    /// <summary>
    /// IEZEventListener type clasee will be registered.
    /// </summary>
    private readonly List<IEZEventListener> broadcastList = new List<IEZEventListener>();

    
    public interface IEZEventListener
    {
        void OnEZEvent(EventID eventId);
    }


    void Awake()
    {
        // A second copy destroys its whole GameObject and returns early, so it is never kept
        // across scene loads.
        if(this != SingletonScript<EZEventManagerScript>.Instance )
        {
            Destroy(this.gameObject);
            return;
        }
        
        DontDestroyOnLoad(this.gameObject);
    }


	void Start ()
    {
	}

	void Update ()
    {
        DispatchEvent();
	}


    /// <summary>
    /// リスナーにイベント送信
    /// </summary>
    private void DispatchEvent()
    {
        // The loop re-checks Count on each pass, so events a listener queues during dispatch are
        // sent in this same drain, after those already waiting.
        while (queue.Count > 0)
        {
            QueueRequest request = queue.Dequeue();
            foreach (IEZEventListener listener in broadcastList)
            {
                listener.OnEZEvent(request.eventId);
            }
        }
    }

    
    /// <summary>
    /// OnEZEventを受け取りたいクラスで呼んでね
    /// </summary>
    public void AddListener(IEZEventListener to)
    {
        if (to != null && !broadcastList.Contains(to))
        {       
            broadcastList.Add(to);
        }
    }

	/// <summary>
    /// Removes a listener
    /// </summary>
    public void RemoveListener(IEZEventListener listener)
    {
        if (listener != null && broadcastList.Contains(listener))
        {
            broadcastList.Remove(listener);
        }
    }

    /// <summary>
    /// すべてのリスナーを削除
    /// </summary>
    public void RemoveAllListener()
    {
        broadcastList.Clear();
    }

    /// <summary>
    /// イベントを設定する
    /// </summary>
    /// <param name="eventId">イベントID</param>
    /// <param name="dispatchNow">すぐ発火するかどうかのフラグ</param>
    public void QueueEvent(EventID eventId, bool dispatchNow=false)
    {
        queue.Enqueue(new QueueRequest(eventId));
        
        // Dispatching here empties the whole queue, so older pending events reach listeners before
        // this one.
        if (dispatchNow)
        {
            DispatchEvent();
        }
    }

}
