/*
 * Fetches craft thumbnails from the server through one singleton that is created on first use and
 * survives scene loads. AddQueue appends a request, and each Update moves requests from the
 * waiting list to the running list until MAX_CONNECTION are in flight. When CraftConnectManager
 * replies, the request leaves the running list, which frees a slot, and its callback runs unless
 * the request was cancelled. Cancelling removes waiting requests outright but only flags running
 * ones, and those still hold a slot until their reply arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// サムネイル取得の待ち行列
	/// 一覧に並んだクラフトのサムネイルを、同時通信数を抑えて順番にサーバから取得する
	/// </summary>
	public class ThumbnailManager : MonoBehaviour
	{
		/// <summary>
		/// 同時に通信する数
		/// </summary>
		private const int MAX_CONNECTION = 2;

		private class Request
		{
			public CraftDataInfo Owner;
			public Action<ThumbnailData> Callback;
			public bool IsCanceled;
		}

		private static ThumbnailManager m_Instance;

		private List<Request> m_Queue = new List<Request>();		// 待ち
		private List<Request> m_Running = new List<Request>();		// 通信中

		/// <summary>
		/// Created on the first AddQueue. DontDestroyOnLoad keeps the queue alive across scene
		/// loads until Release destroys it.
		/// </summary>
		private static ThumbnailManager Instance
		{
			get
			{
				if (m_Instance == null)
				{
					GameObject obj = new GameObject("ThumbnailManager");
					m_Instance = obj.AddComponent<ThumbnailManager>();
					DontDestroyOnLoad(obj);
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// 取得を予約する
		/// </summary>
		/// <param name="_owner">取得するクラフト</param>
		/// <param name="_callback">取得結果(失敗時は null)</param>
		public static void AddQueue(CraftDataInfo _owner, Action<ThumbnailData> _callback)
		{
			Instance.m_Queue.Add(new Request { Owner = _owner, Callback = _callback });
		}

		/// <summary>
		/// 指定クラフトの取得をやめる(通信中のものは結果を返さない)
		/// </summary>
		public static void CancelQueue(CraftDataInfo _owner)
		{
			// The cancel calls never create the instance, because with no instance nothing can be
			// queued.
			if (m_Instance == null)
			{
				return;
			}

			m_Instance.m_Queue.RemoveAll(_r => _r.Owner == _owner);
			m_Instance.m_Running.ForEach(delegate (Request _r)
			{
				if (_r.Owner == _owner) _r.IsCanceled = true;
			});
		}

		/// <summary>
		/// 全ての取得をやめる
		/// </summary>
		public static void CancelAllQueue()
		{
			if (m_Instance == null)
			{
				return;
			}

			m_Instance.m_Queue.Clear();
			m_Instance.m_Running.ForEach(_r => _r.IsCanceled = true);
		}

		/// <summary>
		/// 破棄する(クラフトから抜ける時)
		/// </summary>
		public static void Release()
		{
			if (m_Instance != null)
			{
				Destroy(m_Instance.gameObject);
				// Clearing the field lets a later AddQueue build a fresh instance.
				m_Instance = null;
			}
		}

		private void Update()
		{
			// Example: with one request running and three waiting, one more starts this frame. The
			// other two wait until a reply frees a slot.
			while (m_Running.Count < MAX_CONNECTION && m_Queue.Count > 0)
			{
				Request request = m_Queue[0];
				m_Queue.RemoveAt(0);
				m_Running.Add(request);

				CraftConnectManager.Instance.GetThumbnail(request.Owner.CraftID, delegate (ThumbnailData _thumbnail)
				{
					m_Running.Remove(request);
					if (!request.IsCanceled)
					{
						request.Callback(_thumbnail);
					}
				});
			}
		}
	}
}
