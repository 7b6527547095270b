/*
 * Gives the game one long-lived, scene-independent access point to the craft web service: account
 * login or registration, catalog lists, craft data and thumbnails, reviews, reports, play data,
 * category tags, my-list and user-follow operations. Every request method follows the same path:
 * it builds a request component through WebApiFactory, fills its Request fields, and runs
 * WebApiCallManager.Instance.ExecWebApi as a coroutine on this component. When that finishes, the
 * result is reduced to a value for the caller's callback and the request's GameObject is
 * destroyed. Login status is the only state the instance keeps. Account identifiers live in
 * QCraftWebApiPreference, shared with code elsewhere.
 */
using jp.co.lanvivia.physics.craft.webapi;
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
  /// <summary>
  /// クラウド機との接続を行うクラス
  /// </summary>
	public class CraftConnectManager : MonoBehaviour {

		/// <summary>
		/// Creates the manager lazily on first access and returns that same component on later
		/// accesses until Release is called. Because the method starts coroutines on itself, it
		/// must live on an active GameObject, which this getter supplies.
		/// </summary>
		public static CraftConnectManager Instance
		{
			get
			{
				// Unity's overloaded null check also treats a destroyed component as null. If the
				// object was destroyed some other way, a new one is built here instead of
				// returning a dead reference.
				if( _instance == null ) {
					GameObject go = new GameObject( "CraftConnectManager" );
					_instance = go.AddComponent<CraftConnectManager>();
					// Keeps the manager, and any request coroutines running on it, alive across
					// scene loads.
					DontDestroyOnLoad( go );
				}
				return _instance;
			}
		}
		/// <summary>
		/// Destroying the GameObject also stops every coroutine started on this component, so
		/// callbacks for requests still in flight never fire. Clearing the field makes the next
		/// Instance access build a fresh manager whose login flag starts false, so the caller must
		/// log in again.
		/// </summary>
		public static void Release()
		{
			if( _instance != null ) {
				Destroy( _instance.gameObject );
				_instance = null;
			}
		}

		static CraftConnectManager _instance;
		/// <summary>
		/// Set only by the completion handlers of ExecRegisterUserAccount and ExecAuthUserAccount.
		/// Once true, Login short-circuits. Nothing in this class resets it except replacing the
		/// instance through Release.
		/// </summary>
		bool _isLogined = false;
		public bool IsLogined { get { return _isLogined; } }

    /// <summary>
    /// ユーザーアカウントのログイン
    /// </summary>
    /// <param name="_callback"></param>
    public void Login( Action<bool> _callback )
    {
      // When already logged in, the callback runs synchronously before Login returns, with no
      // network call. Otherwise it runs later, from the request coroutine.
      if (IsLogined) {
        _callback(true);
        return;
      }

      // An empty or null stored UUID means this device has never registered, so a new account is
      // created. Otherwise the saved UUID is used to authenticate.
      if (string.IsNullOrEmpty(QCraftWebApiPreference.UUID)) {
        ExecRegisterUserAccount(_callback);
      } else {
        ExecAuthUserAccount(_callback);
      }
    }

    /// <summary>
    /// 新しいユーザーアカウントを作成して、ログインする
    /// </summary>
    /// <param name="_callback"></param>
    void ExecRegisterUserAccount( Action<bool> _callback ) {
		// A fresh request component is created for each call, so concurrent calls do not share
		// request state.
		var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiRegisterUserAccount>();

			// This is the only call in the class that sends no Request fields. The server's
			// response supplies the identity instead.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiRegisterUserAccount,QCraftWebApiRegisterUserAccountRequest,QCraftWebApiRegisterUserAccountResponse>( _webapi, true, true, (QCraftWebApiRegisterUserAccountResponse _response) => {
        int lastError = _response.GetLastErrorCode();
				// The user id, UUID and display id are persisted only on success. After a
				// successful registration the UUID is non-empty, so later Login calls take the
				// ExecAuthUserAccount branch.
				if (lastError == QCraftWebApiErrorCode.OK) {
					QCraftWebApiPreference.UserIdAsInteger = _response.UserID;
					QCraftWebApiPreference.UUID = _response.UUID;
          QCraftWebApiPreference.DisplayId = _response.DisplayID;
				}
				// The request object is destroyed before the login flag and callback are updated.
				// The callback therefore receives only the bool, not the response.
				Destroy( _webapi.gameObject );
				_webapi = null;

				// Any code other than OK leaves the flag false, so a later Login retries the same
				// branch.
				_isLogined = lastError == QCraftWebApiErrorCode.OK;
				_callback( lastError == QCraftWebApiErrorCode.OK );
			} ) );
		}

    /// <summary>
    /// アクセストークン取得してログインする
    /// </summary>
    /// <param name="_callback"></param>
    void ExecAuthUserAccount( Action<bool> _callback ) {
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiAuthUserAccount>();
			// Uses the UUID stored at registration. On success only the user id and display id are
			// refreshed, and the UUID is left as stored.
			_webapi.Request.UUID = QCraftWebApiPreference.UUID;
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiAuthUserAccount,QCraftWebApiAuthUserAccountRequest,QCraftWebApiAuthUserAccountResponse>( _webapi, true, true, (QCraftWebApiAuthUserAccountResponse _response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
          QCraftWebApiPreference.UserIdAsInteger = _response.UserID;
          QCraftWebApiPreference.DisplayId = _response.DisplayID;
				}

				Destroy( _webapi.gameObject );
				_webapi = null;
					
				// Mirrors registration: the login flag and the callback argument come from the
				// same OK comparison, so they always agree.
				_isLogined = lastError == QCraftWebApiErrorCode.OK;
				_callback( lastError == QCraftWebApiErrorCode.OK );
			} ) );
		}

    /// <summary>
    /// カタログデータの取得 - Pickup（注目されている士機設定リスト）
    /// </summary>
    /// <param name="_offset"></param>
    /// <param name="_limit"></param>
    /// <param name="_callback"></param>
    public void GetPickup( int _offset, int _limit, int _sortTarget, int _sortOrder, long _currentTime, Action<List<CraftSummaryData>> _callback ) {
			// The catalog list methods (pickup, new arrival, ranking, search, follow timeline) all
			// share one shape. Offset and limit select a page, OrigineTime passes the caller's
			// current time through unchanged, and Sort carries the target id and order.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetFeaturing>();
			_webapi.Request.Offset = _offset;
			_webapi.Request.Limit = _limit;
			_webapi.Request.OrigineTime = _currentTime;
			_webapi.Request.Sort.TargetID = _sortTarget;
			_webapi.Request.Sort.Order = _sortOrder;
			// On success the callback gets the response's list. On any error code it gets null.
			// Callers should treat null as failure, distinct from an empty list.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetFeaturing,QCraftWebApiGetFeaturingRequest,QCraftWebApiGetFeaturingResponse>( _webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.CraftSummaryDataList );
				} else {
					_callback( null );
				}
				// Destruction happens after the callback returns, so the request object is still
				// alive while the caller handles the result.
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}

    /// <summary>
    /// カタログデータの取得 - 新着士機リスト
    /// </summary>
    /// <param name="_offset"></param>
    /// <param name="_limit"></param>
    /// <param name="_callback"></param>
    public void GetNewArrival(int _offset, int _limit, int _sortTarget, int _sortOrder, long _currentTime, Action<List<CraftSummaryData>> _callback) {
      // Same request shape as GetPickup, sent through the new-arrival request type.
      var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetNewArrival>();
      _webapi.Request.Offset = _offset;
      _webapi.Request.Limit = _limit;
      _webapi.Request.OrigineTime = _currentTime;
			_webapi.Request.Sort.TargetID = _sortTarget;
			_webapi.Request.Sort.Order = _sortOrder;
      // Error handling matches the other list calls: null on any non-OK code, with the error code
      // itself not passed on.
      StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetNewArrival, QCraftWebApiGetNewArrivalRequest, QCraftWebApiGetNewArrivalResponse>(_webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
          _callback(_response.CraftSummaryDataList);
        } else {
          _callback(null);
        }
        Destroy(_webapi.gameObject);
        _webapi = null;
      }));
    }

    /// <summary>
    /// カタログデータの取得 - 士機ランキングリスト
    /// </summary>
    /// <param name="_offset"></param>
    /// <param name="_limit"></param>
    /// <param name="_callback"></param>
    public void GetRanking(int _offset, int _limit, int _sortTarget, int _sortOrder, long _currentTime, Action<List<CraftSummaryData>> _callback) {
      // Same paging, time and sort fields as the other catalog lists, sent through the ranking
      // request type.
      var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetRanking>();
      _webapi.Request.Offset = _offset;
      _webapi.Request.Limit = _limit;
			_webapi.Request.OrigineTime = _currentTime;
			_webapi.Request.Sort.TargetID = _sortTarget;
			_webapi.Request.Sort.Order = _sortOrder;
      // A null list signals failure. The specific error code is not passed to the caller.
      StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetRanking, QCraftWebApiGetRankingRequest, QCraftWebApiGetRankingResponse>(_webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
          _callback(_response.CraftSummaryDataList);
        } else {
          _callback(null);
        }
        Destroy(_webapi.gameObject);
        _webapi = null;
      }));
    }

    /// <summary>
    /// カタログデータの取得　- 検索
    /// </summary>
    /// <param name="_callback"></param>
    public void GetSearch(List<int> _targetIDList,string[] _targetList, int _offset, int _limit, int _sortTarget, int _sortOrder, List<FilterData> _filterList, long _currentTime, Action<List<CraftSummaryData>> _callback) {
			// Search adds target id and target string lists and a filter list to the usual paging,
			// time and sort fields.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetSearch>();
			_webapi.Request.TargetIDList = _targetIDList;
			// The LINQ ToList call throws ArgumentNullException if _targetList is null. Pass an
			// empty array when there are no string targets.
			_webapi.Request.TargetList = _targetList.ToList();
			_webapi.Request.Offset = _offset;
			_webapi.Request.Limit = _limit;
			_webapi.Request.OrigineTime = _currentTime;
			_webapi.Request.Sort.TargetID = _sortTarget;
			_webapi.Request.Sort.Order = _sortOrder;
			// The filter list and _targetIDList are assigned as given, with no null check or
			// conversion here.
			_webapi.Request.FilterList = _filterList;
			// Results are reported the same way as the other list calls: the summary list on OK,
			// null otherwise.
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetSearch, QCraftWebApiGetSearchRequest, QCraftWebApiGetSearchResponse>(_webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.CraftSummaryDataList );
				} else {
					_callback( null );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}

    /// <summary>
    /// 士機データのダウンロード
    /// </summary>
    /// <param name="_craftId"></param>
    /// <param name="_callback"></param>
    public void DownloadCraftData( int _craftId, Action<PartsStorageManager,int> _callback ) {
			// Unlike the list calls, the callback also receives the raw error code, so callers can
			// react to specific failures. On failure the first argument is null and the second is
			// the non-OK code.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiDownloadCraftData>();
			_webapi.Request.CraftID = _craftId;
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiDownloadCraftData,QCraftWebApiDownloadCraftDataRequest,QCraftWebApiDownloadCraftDataResponse>( _webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.CraftData , lastError);
				} else {
					_callback( null,lastError );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}
		#region 詳細
    /// <summary>
    /// 士機詳細データの取得
    /// </summary>
    /// <param name="_craftIdList"></param>
    /// <param name="_callback"></param>
    public void GetDetail( int[] _craftIdList, Action<List<CraftDetailData>> _callback ) {
			// The ToList conversion throws ArgumentNullException for a null array. An empty array
			// is converted to an empty list and still sent.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetCraftDetailData>();
			_webapi.Request.CraftIDList = _craftIdList.ToList();
			// The callback receives the detail list on OK and null on any error.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetCraftDetailData,QCraftWebApiGetCraftDetailDataRequest,QCraftWebApiGetCraftDetailDataResponse>( _webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.CraftDetailDataList );
				} else {
					_callback( null );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}

        /// <summary>
        /// レビュー送信
        /// </summary>
        /// <param name="_craftId"></param>
        /// <param name="_star"></param>
        /// <param name="_callback"></param>
		public void SendReview( int _craftId, int _star, Action<bool> _callback) {
			// The star value is sent as given. No range check is made on this side.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiSendReview>();
			_webapi.Request.CraftID = _craftId;
			_webapi.Request.Star = _star;
			// Like the other mutating calls (report, thumbs-up, my-list, follow), this reduces the
			// outcome to a bool that is true only for the OK code.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiSendReview,QCraftWebApiSendReviewRequest,QCraftWebApiSendReviewResponse>( _webapi, true, true, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( true );
				} else {
					_callback( false );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}

        /// <summary>
        /// 通報送信
        /// </summary>
        /// <param name="_craftId"></param>
        /// <param name="_callback"></param>
		public void SendReport( int _craftId, Action<bool> _callback) {
			// Sends only the craft id. Success or failure is reported as a bool.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiSendReport>();
			_webapi.Request.CraftID = _craftId;
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiSendReport,QCraftWebApiSendReportRequest,QCraftWebApiSendReportResponse>( _webapi, true, true, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( true );
				} else {
					_callback( false );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}
        /// <summary>
        /// サムズアップ
        /// </summary>
        /// <param name="_craftId"></param>
        /// <param name="_callback"></param>
		public void SendThumbsup( int _craftId, Action<bool> _callback) {
			// Sends only the craft id. The callback gets true only when the response code is OK.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiSendThumbsup>();
			_webapi.Request.CraftID = _craftId;
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiSendThumbsup,QCraftWebApiSendThumbsupRequest,QCraftWebApiSendThumbsupResponse>( _webapi, true, true, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( true );
				} else {
					_callback( false );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}
    /// <summary>
    /// 士機サムネイルデータの取得
    /// </summary>
    /// <param name="_craftId"></param>
    /// <param name="_callback"></param>
    public void GetThumbnail( int _craftId, Action<ThumbnailData> _callback ) {
			// Both ExecWebApi flags are passed as false here and in GetThumbnailLarge, unlike
			// every other call in this class.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetThumbnail>();
			_webapi.Request.CraftID = _craftId;
			// On success the callback receives the response's thumbnail. On error it receives
			// null.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetThumbnail,QCraftWebApiGetThumbnailRequest,QCraftWebApiGetThumbnailResponse>( _webapi, false, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.Thumbnail );
				} else {
					_callback( null );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}
        #endregion

        /// <summary>
        /// プレイデータ送信
        /// </summary>
        /// <param name="_craftId"></param>
        /// <param name="_playCount"></param>
        /// <param name="_isClear"></param>
        /// <param name="_mass"></param>
        /// <param name="_callback"></param>
		public void SendPlayData( int _craftId, int _playCount,int _replayCount, bool _isClear,int _drawCount, int _mass,Action<bool> _callback) {
			// Play and replay counts are always sent. Clear details are attached only for a
			// cleared run.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiSendPlayData>();
			_webapi.Request.CraftID = _craftId;
			_webapi.Request.PlayData.PlayCount = _playCount;
      _webapi.Request.PlayData.ReplayCount = _replayCount;

      // Example: with _isClear false, _drawCount and _mass are ignored and ClearData is sent as
      // null. With _isClear true and _drawCount 3, _mass 120, a new ClearData carries those two
      // values.
      if (_isClear) {
				_webapi.Request.PlayData.ClearData = new ClearData();
				_webapi.Request.PlayData.ClearData.DrawCount = _drawCount;
				_webapi.Request.PlayData.ClearData.Mass = _mass;
			} else {
				_webapi.Request.PlayData.ClearData = null;
			}
			// The outcome is reduced to a bool that is true only when the response code is OK.
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiSendPlayData,QCraftWebApiSendPlayDataRequest,QCraftWebApiSendPlayDataResponse>( _webapi, true, false, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( true );
				} else {
					_callback( false );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
		}
        /// <summary>
        /// カテゴリー取得(投稿時に使う)
        /// </summary>
        /// <param name="_callback"></param>
		public void GetCategoryTag( Action<List<CategoryTagData>> _callback) {
			// Takes no parameters and sends no Request fields. The callback gets the tag list on
			// OK, or null.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetCategoryTag>();
			StartCoroutine( WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetCategoryTag,QCraftWebApiGetCategoryTagRequest,QCraftWebApiGetCategoryTagResponse>( _webapi, true, true, (_response) => {
        int lastError = _response.GetLastErrorCode();
        if (lastError == QCraftWebApiErrorCode.OK) {
					_callback( _response.TagDataList );
				} else {
					_callback( null );
				}
				Destroy( _webapi.gameObject );
				_webapi = null;
			} ) );
        }


		#region Vol.7
		/// <summary>
		/// 士機サムネイル（大）データの取得  //Vol. 7
		/// </summary>
		/// <param name="_craftId"></param>
		/// <param name="_callback"></param>
		public void GetThumbnailLarge(int _craftId, Action<ThumbnailData> _callback)
		{
			// Same flow as GetThumbnail, through the large-thumbnail request type. Null again
			// signals any error.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiGetThumbnailLarge>();
			_webapi.Request.CraftID = _craftId;
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiGetThumbnailLarge, QCraftWebApiGetThumbnailLargeRequest, QCraftWebApiGetThumbnailLargeResponse>(_webapi, false, false, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(_response.Thumbnail);
				}
				else {
					_callback(null);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}


		/// <summary>
		/// マイリスト即時登録 Vol.7
		/// </summary>
		/// <param name="_craftId"></param>
		/// <param name="_callback"></param>
		public void RegisterMylist(int _craftId, Action<bool> _callback)
		{
			// Registers a single craft id. Success is reported as a bool, and no list is returned.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiRegisterMylist>();
			_webapi.Request.CraftID = _craftId;
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiRegisterMylist, QCraftWebApiRegisterMylistRequest, QCraftWebApiRegisterMylistResponse>(_webapi, true, true, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(true);
				}
				else {
					_callback(false);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}


		/// <summary>
		/// マイリスト即時削除 Vol.7
		/// </summary>
		/// <param name="_craftIdList"></param>
		/// <param name="_callback"></param>
		public void DeleteMylist(List<int> _craftIdList, Action<bool> _callback)
		{
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiDeleteMylist>();
			// Unlike RegisterMylist, deletion takes a list of ids, so several entries go in one
			// request.
			_webapi.Request.CraftIDList = _craftIdList;
			// The callback gets true only for the OK code. A partial result cannot be told apart
			// from a failure at this level.
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiDeleteMylist,QCraftWebApiDeleteMylistRequest,QCraftWebApiDeleteMylistResponse>(_webapi, true, true, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(true);
				}
				else {
					_callback(false);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}

		/// <summary>
		/// フォローデータの取得 Vol.7
		/// </summary>
		/// <param name="_offset"></param>
		/// <param name="_limit"></param>
		/// <param name="_callback"></param>
		public void GetFollowList( int _offset, int _limit, int _sortTarget, int _sortOrder, long _currentTime, Action<List<CraftSummaryData>> _callback)
		{
			// Uses the same paging, time and sort fields as the catalog list calls, but through
			// the follow-timeline request type.
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiUserFollowTimeline>();
			_webapi.Request.Offset = _offset;
			_webapi.Request.Limit = _limit;
			_webapi.Request.OrigineTime = _currentTime;
			_webapi.Request.Sort.TargetID = _sortTarget;
			_webapi.Request.Sort.Order = _sortOrder;
			// The result is reported like the other list calls: the summary list on OK, null on
			// any error code.
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiUserFollowTimeline, QCraftWebApiUserFollowTimelineRequest, QCraftWebApiUserFollowTimelineResponse>(_webapi, true, false, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(_response.CraftSummaryDataList);
				}
				else {
					_callback(null);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}



		/// <summary>
		/// ユーザーフォロー登録 Vol. 7
		/// </summary>
		/// <param name="_callback"></param>
		public void UserFollowRegister(int _targetUserId, Action<bool> _callback)
		{
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiUserFollowRegister>();
			// The target is identified by an integer user id, not the display id kept in
			// QCraftWebApiPreference.
			_webapi.Request.TargetUserId = _targetUserId;
			// The callback gets true only when the response code is OK.
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiUserFollowRegister, QCraftWebApiUserFollowRegisterRequest, QCraftWebApiUserFollowRegisterResponse>(_webapi, true, true, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(true);
				}
				else {
					_callback(false);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}

		/// <summary>
		/// ユーザーフォロー削除 Vol. 7
		/// </summary>
		/// <param name="_callback"></param>
		public void UserFollowDelete(int _targetUserId,Action<bool> _callback)
		{
			var _webapi = WebApiFactory.CreateWebApi<QCraftWebApiUserFollowDelete>();
			// Takes the same integer target id as UserFollowRegister.
			_webapi.Request.TargetUserId = _targetUserId;
			// Mirrors registration: a single bool result, true only for the OK code. The request
			// object is destroyed after the callback returns.
			StartCoroutine(WebApiCallManager.Instance.ExecWebApi<QCraftWebApiUserFollowDelete, QCraftWebApiUserFollowDeleteRequest, QCraftWebApiUserFollowDeleteResponse>(_webapi, true, true, (_response) =>
			{
				int lastError = _response.GetLastErrorCode();
				if (lastError == QCraftWebApiErrorCode.OK)
				{
					_callback(true);
				}
				else {
					_callback(false);
				}
				Destroy(_webapi.gameObject);
				_webapi = null;
			}));
		}
		#endregion
	}
}
