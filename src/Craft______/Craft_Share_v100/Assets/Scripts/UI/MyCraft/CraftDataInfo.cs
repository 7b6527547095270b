/*
 * Holds one craft's metadata, merged from three server payloads: ranking summaries, saved mylist
 * entries and detail responses. Each Update method copies only the fields its payload carries and
 * sets its own loaded flag, so fields that payload lacks keep older values. Small and large
 * thumbnails arrive by callback and are turned into Sprites once, then cached. The save data and
 * the detail data are fetched on demand through CraftConnectManager. Other local state, such as
 * the slot index, user play counts and the mylist, thumbs-up, star and clear flags, is set by
 * callers through the Set and Increment methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// Craftの情報を保持
	/// </summary>
	public class CraftDataInfo
	{
		// Publicプロパティ
		public int SlotIndex { get { return m_SlotIndex; } }
		public int CraftID { get { return m_CraftID; } }
		/// <summary>
		/// Shows "No Title" when the title is null or empty, for example before any summary or
		/// detail payload has arrived.
		/// </summary>
		public string CraftTitle { get { return !string.IsNullOrEmpty(m_CraftTitle) ? m_CraftTitle : "No Title"; } }
		public int CraftUserID { get { return m_CraftUserID; } }
		public string CraftUserName { get { return m_CraftUserName; } }
		public int CategoryTagID { get { return m_CategoryTagID; } }
		public string Description { get { return m_Description; } }
		public DateTime CreatedAt { get { return m_CreatedAt; } }
		public string CraftAppVersion { get { return m_CraftAppVersion; } }
		public bool ThumbsUpFlag { get { return m_ThumbsUpFlag; } }
		public bool MylistFlag { get { return m_MylistFlag; } }
		public bool ClearFlag { get { return m_ClearFlag; } }
		public float Star { get { return m_Star; } }
		/// <summary>
		/// Returns the stored array itself, so a caller that writes into it changes this object's
		/// data.
		/// </summary>
		public int[] StarCountList { get { return m_StarCountList; } }
		public float StarFlag { get { return m_StarFlag; } }
		public int DownloadCount { get { return m_DownloadCount; } }
		public int PlayedCount { get { return m_PlayedCount; } }
		public int ClearedCount { get { return m_ClearedCount; } }
		public int ThumbsUpCount { get { return m_ThumbsUpCount; } }
		public int MylistCount { get { return m_MylistCount; } }
		public bool FavoriteFlag { get { return m_FavoriteFlag; } }

		/// <summary>
		/// 現状モードを取得(下7桁より上の桁)
		/// </summary>
		public int ReleaseStateCurrent { get { return m_ReleaseState / 10000000; } }

		/// <summary>
		/// 作業状態を取得(下から6～7桁目)
		/// </summary>
		public int ReleaseStateWorker { get { return (m_ReleaseState / 100000) % 100; } }

		/// <summary>
		/// 前回モードを取得(下から4～5桁目)
		/// </summary>
		public int ReleaseStatePrev { get { return (m_ReleaseState / 1000) % 100; } }

		/// <summary>
		/// 状態決定用パラメータ(下3桁)
		/// </summary>
		public int ReleaseStateParam { get { return (m_ReleaseState % 1000); } }

		/// <summary>
		/// クラフトのセーブデータ
		/// </summary>
		public PartsStorageManager CraftData { get { return m_CraftData; } }

		/// <summary>
		/// サムネイル
		/// </summary>
		public Sprite Thumbnail { get { return m_Thumbnail; } }
		public Sprite ThumbnailLarge { get { return m_ThumbnailLarge; } }

		/// <summary>
		/// The three loaded flags index m_LoadedFlags as 0 mylist, 1 ranking and 2 detail, and each
		/// Update method sets its own flag.
		/// </summary>
		public bool IsMylistLoaded { get { return m_LoadedFlags[0]; } set { m_LoadedFlags[0] = value; } } // マイリストページで取得したかどうか
		public bool IsRankinglistLoaded { get { return m_LoadedFlags[1]; } set { m_LoadedFlags[1] = value; } } // ランキングページで取得したかどうか
		public bool IsDetailLoaded { get { return m_LoadedFlags[2]; } set { m_LoadedFlags[2] = value; } } // 詳細ページで取得したかどうか

		public int UserPlayCount { get { return m_UserPlayCount; } }
		/// <summary>
		/// The user play and replay counters are local only: no Update method reads or writes them,
		/// and GetMylistData does not save them.
		/// </summary>
		public void IncrementUserPlayCount() { m_UserPlayCount++; }
		public void ResetUserPlayCount() { m_UserPlayCount = 0; }

		public int UserReplayCount { get { return m_UserReplayCount; } }
		public void IncrementUserReplayCount() { m_UserReplayCount++; }
		public void ResetUserReplayCount() { m_UserReplayCount = 0; }

		// フォローフラグ
		public bool FollowFlag { get { return m_FollowFlag; } }

		// Private変数
		private int m_SlotIndex;
		private int m_CraftID;
		private string m_CraftTitle;
		private int m_CraftUserID;
		private string m_CraftUserName;
		private int m_CategoryTagID;
		private string m_Description;
		private DateTime m_CreatedAt;
		private string m_CraftAppVersion;
		private bool m_ThumbsUpFlag;
		private bool m_MylistFlag;
		private bool m_ClearFlag;
		private float m_Star = 0f;
		/// <summary>
		/// Starts as five zeros. UpdateFromDetailData replaces the whole array, so its length then
		/// depends on the detail payload.
		/// </summary>
		private int[] m_StarCountList = new int[5];
		private float m_StarFlag;
		private int m_DownloadCount;
		private int m_PlayedCount;
		private int m_ClearedCount;
		private int m_ThumbsUpCount;
		private int m_MylistCount;
		private bool m_FavoriteFlag;
		/// <summary>
		/// Packed decimal fields, split by the ReleaseState getters. For example 123456789 gives
		/// Current 12 (everything above the lower 7 digits), Worker 34, Prev 56 and Param 789.
		/// </summary>
		private int m_ReleaseState; // 状態管理用

		private PartsStorageManager m_CraftData; // セーブデータ
		private ThumbnailData m_ThumbnailData; // サムネイルデータ
		private Sprite m_Thumbnail; // Spriteに変換したデータ。都度作成すると負荷がかかるためキャッシュ
		private ThumbnailData m_ThumbnailLargeData;
		private Sprite m_ThumbnailLarge;
		private bool m_IsLoadingThumbnail; // サムネイルロード中か
		private bool m_IsLoadingThumbnailLarge;

		/// <summary>
		/// Index 0 is mylist, 1 is ranking and 2 is detail. All three start false.
		/// </summary>
		private bool[] m_LoadedFlags = new bool[3] { false, false, false }; // 取得したかのフラグを管理

		private int m_UserPlayCount; // ユーザーがプレイした数
		private int m_UserReplayCount; // ユーザーがリプレイを見た数

		private bool m_FollowFlag;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CraftDataInfo() { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="_craftID"></param>
		public CraftDataInfo(int _craftID)
		{
			// Only the ID is set here. Every other field keeps its default until an Update method
			// or a load fills it.
			m_CraftID = _craftID;
		}

		/// <summary>
		/// ランキング全種データで更新
		/// </summary>
		/// <param name="_data"></param>
		public void UpdateFromSummaryData(CraftSummaryData _data)
		{
			m_CraftID = _data.CraftID;
			m_CraftTitle = _data.Title;
			m_CategoryTagID = _data.CategoryTagID;
			// DateTime.Parse throws if the string cannot be parsed. The fields assigned above it
			// will already have changed by then.
			m_CreatedAt = DateTime.Parse(_data.CreatedAt);
			
			m_PlayedCount = _data.PlayedCount;
			m_ClearedCount = _data.ClearedCount;
			m_MylistCount = _data.MylistCount;
			m_ThumbsUpCount = _data.ThumbsupCount;
			m_Star = _data.StarAggregated;
			m_ReleaseState = _data.ReleaseState;

			// Queues a thumbnail fetch unless a sprite is cached or a fetch is already pending.
			GetThumbnail();

			IsRankinglistLoaded = true;
		}

		/// <summary>
		/// マイリストデータで更新
		/// </summary>
		/// <param name="_data"></param>
		public void UpdateFromMylistData(CraftMylistData _data)
		{
			m_CraftID = _data.CraftID;
			m_PlayedCount = _data.PlayedCount;
			m_ClearedCount = _data.ClearedCount;
			m_MylistCount = _data.MylistCount;
			m_ThumbsUpCount = _data.ThumbsupCount;
			m_Star = _data.StarAggregated;
			m_ReleaseState = _data.ReleaseState;
			m_ClearFlag = _data.ClearFlag;

			// The mylist payload carries its own thumbnail data, so any queued request for this
			// instance is cancelled and the stored data is used directly. If that data is null,
			// OnLoadedThumbnail leaves the current sprite unchanged.
			ThumbnailManager.CancelQueue(this);
			OnLoadedThumbnail(_data.Thumbnail); // 取得できているのであれば勝手に取得するのでリクエスト無視でOK

			IsMylistLoaded = true;
		}

		/// <summary>
		/// マイリスト保存用のデータを取得する
		/// </summary>
		/// <returns></returns>
		public CraftMylistData GetMylistData()
		{
			// Builds a snapshot of the fields that are saved for the mylist. Title, user,
			// description and date are not included, so entries restored from it lack them until a
			// summary or detail update.
			CraftMylistData data = new CraftMylistData();
			data.CraftID = m_CraftID;
			data.PlayedCount = m_PlayedCount;
			data.ClearedCount = m_ClearedCount;
			data.MylistCount = m_MylistCount;
			data.ThumbsupCount = m_ThumbsUpCount;
			data.StarAggregated = m_Star;
			// Passes the same ThumbnailData reference, so the saved mylist keeps the raw image
			// without fetching it again.
			data.Thumbnail = m_ThumbnailData;
			data.ReleaseState = m_ReleaseState;
			data.ClearFlag = m_ClearFlag;

			return data;
		}

		/// <summary>
		/// マイリストの詳細情報で更新
		/// </summary>
		/// <param name="_data"></param>
		public void UpdateFromDetailData(CraftDetailData _data)
		{
			m_CraftID = _data.CraftID;
			m_CraftTitle = _data.Title;
			m_CraftUserID = _data.CraftUserID;
			m_CraftUserName = _data.CraftUserName;
			m_CategoryTagID = _data.CategoryTagID;
			m_Description = _data.Description;
			m_CreatedAt = DateTime.Parse(_data.CreatedAt);
			m_CraftAppVersion = _data.AppVersion;
			m_Star = _data.StarAggregated;
			m_StarCountList = _data.StarCountList;
			m_PlayedCount = _data.PlayedCount;
			m_ClearedCount = _data.ClearedCount;
			m_ThumbsUpCount = _data.ThumbsupCount;
			m_MylistCount = _data.MylistCount;
			m_ThumbsUpFlag = _data.ThumsupFlag;
			m_ClearFlag = _data.ClearFlag;
			m_MylistFlag = _data.MylistFlag;
			m_FavoriteFlag = _data.FavoriteFlag;
			m_ReleaseState = _data.ReleaseState;
			m_FollowFlag = _data.FollowFlag;

			GetThumbnail(); // 取得できているのであれば勝手に取得するのでリクエスト無視でOK

			IsDetailLoaded = true;
		}

		public void SetSlotIndex(int _index)
		{
			m_SlotIndex = _index;
		}

		public void SetMylistFlag(bool _flag)
		{
			m_MylistFlag = _flag;
		}

		public void SetThumbsUpFlag(bool _flag)
		{
			m_ThumbsUpFlag = _flag;
		}

		public void SetStarFlag(int _star)
		{
			m_StarFlag = _star;
		}

		public void SetClearFlag(bool _flag)
		{
			m_ClearFlag = _flag;
		}

		/// <summary>
		/// Has two guards: a cached sprite means nothing more is needed, and the loading flag stops
		/// a second request from being queued while one is pending. If the callback delivers null,
		/// no sprite is built, so a later call queues the request again.
		/// </summary>
		public void GetThumbnail()
		{
			if (m_Thumbnail != null)
				return;

			if (!m_IsLoadingThumbnail)
			{
				m_IsLoadingThumbnail = true;
				ThumbnailManager.AddQueue(this, delegate (ThumbnailData _thumbnail)
				{
					m_IsLoadingThumbnail = false;
					OnLoadedThumbnail(_thumbnail);
				});
			}
		}

		private void OnLoadedThumbnail(ThumbnailData _thumbnail)
		{
			if (_thumbnail == null)
				return;

			// The raw data is kept even when decoding fails below, so GetMylistData can still save
			// it.
			m_ThumbnailData = _thumbnail;

			Texture2D cap;
			if (m_ThumbnailData.LoadCaptureImage(out cap))
				m_Thumbnail = Sprite.Create(cap, new Rect(0.0f, 0.0f, m_ThumbnailData.ImageWidth, m_ThumbnailData.ImageHeight), new Vector2(0.5f, 0.5f));
		}

		/// <summary>
		/// 大サムネイル画像を取得する。CraftDataManagerのリストで保持するので注意。詳細画面のみで使用する
		/// </summary>
		public void GetThumbnailLarge()
		{
			// Works like GetThumbnail, but fetches straight from CraftConnectManager by CraftID
			// instead of through the thumbnail queue.
			if (m_ThumbnailLarge != null)
				return;

			if (!m_IsLoadingThumbnailLarge)
			{
				m_IsLoadingThumbnailLarge = true;
				CraftConnectManager.Instance.GetThumbnailLarge(CraftID, delegate (ThumbnailData _thumbnail)
				{
					m_IsLoadingThumbnailLarge = false;

					if (_thumbnail == null)
						return;

					m_ThumbnailLargeData = _thumbnail;

					Texture2D cap;
					if (m_ThumbnailLargeData.LoadCaptureImage(out cap))
						m_ThumbnailLarge = Sprite.Create(cap, new Rect(0.0f, 0.0f, m_ThumbnailLargeData.ImageWidth, m_ThumbnailLargeData.ImageHeight), new Vector2(0.5f, 0.5f));
				});
			}
		}

		/// <summary>
		/// 大サムネイル画像開放(モーダル終了後などに呼ぶ)
		/// </summary>
		public void ReleaseThumbnailLarge()
		{
			// Drops both references, so the next GetThumbnailLarge call downloads the image again.
			m_ThumbnailLargeData = null;
			m_ThumbnailLarge = null;
		}

		public string GetTagName()
		{
			return CategoryTagManager.GetCategoryTagName(CategoryTagID);
		}

		public float GetClearRate()
		{
			// Zero plays returns 0 rather than dividing by zero.
			if (PlayedCount == 0)
				return 0;

			// The float cast comes before the multiply, so there is no integer truncation. For
			// example, 3 clears out of 12 plays gives 300 / 12 = 25.
			return (float)ClearedCount * 100 / PlayedCount;
		}

		/// <summary>
		/// セーブデータをロードする
		/// </summary>
		public void LoadCraftData(Action<bool, int> _callback)
		{
			// 既にロード済みならそのまま終了
			if (m_CraftData != null)
			{
				// Save data already loaded counts as success with error code 0, and no download is
				// made.
				_callback(true, 0);
				return;
			}

			CraftConnectManager.Instance.DownloadCraftData(m_CraftID, delegate (PartsStorageManager _response, int _errorCode)
			{
				// The response is stored even when it is null, so a failed download leaves
				// m_CraftData null and the next call tries again. Success means a non-null
				// response, and the error code is passed through unchanged.
				m_CraftData = _response;
				_callback(m_CraftData != null, _errorCode);
			});
		}

		/// <summary>
		/// 詳細情報をロードする
		/// </summary>
		/// <param name="_callback"></param>
		public void LoadDetailData(Action<bool> _callback)
		{
			// Requests a single ID, so only the first element of the response is read.
			CraftConnectManager.Instance.GetDetail(new int[] { m_CraftID }, delegate (List<CraftDetailData> _response)
			{
				if (_response != null)
				{
					// UpdateFromDetailData sets IsDetailLoaded and may queue a thumbnail before
					// the callback reports success.
					UpdateFromDetailData(_response[0]);
					_callback(true);
				}
				else
				{
					_callback(false);
				}
			});
		}
	}
}
