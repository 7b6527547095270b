// Stand-in for the game's server client NetworkManagerScript (the whole class is missing and no server URL appears in
// the code). It builds each request from the device's data as the client did, asks the server stand-in GameServer
// (GameServer.cs beside this file), and answers on the next frame, as an answer from the network arrives; what it
// receives it writes into GameData as the callers expect. The connect views (the "connecting" indicators) only log.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class NetworkManagerScript : SingletonScript<NetworkManagerScript>
{
	void Awake()
	{
		if( this != SingletonScript<NetworkManagerScript>.Instance )
		{
			Destroy( gameObject );
			return;
		}
		DontDestroyOnLoad( gameObject );
	}

	/// <summary>
	/// ステータスコードがエラーを表すか(0は正常)
	/// </summary>
	public static bool hasError( int _status )
	{
		return _status > 0;
	}

	// ---------------------- << 起動時の情報 >> --------------------------- //
	/// <summary>
	/// アプリの状態(レビューモード、アップデートのお知らせ)
	/// </summary>
	public void GetContextData( string _platform, string _appVersion, Action _callback )
	{
		bool _isReviewMode, _isUpdateAnnounce;
		GameServer.GetContext( _platform, _appVersion, out _isReviewMode, out _isUpdateAnnounce );
		Reply( () =>
		{
			GameData.IsReviewMode = _isReviewMode;
			GameData.IsUpdateAnnouce = _isUpdateAnnounce;
			_callback();
		} );
	}

	/// <summary>
	/// ユーザー情報。ユーザーIDが無ければ作ってもらい、招待コードと一緒に保存する
	/// </summary>
	public void GetUserInfo( Action _callback )
	{
		string[] _user = GameServer.GetUser( GameData.UserID, GameData.UnlockKey );
		Reply( () =>
		{
			if( GameData.UserID != _user[0] || GameData.UnlockKey != _user[1] )
			{
				GameData.UserID = _user[0];
				GameData.UnlockKey = _user[1];
				GameData.SaveUserInfo();
			}
			_callback();
		} );
	}

	/// <summary>
	/// 開催中のイベントをコラボ管理に登録する(登録済みのものはそのまま)
	/// </summary>
	public void GetEventInfo( Action _callback )
	{
		List<Dictionary<string, object>> _events = GameServer.Events();
		Reply( () =>
		{
			foreach( Dictionary<string, object> _event in _events )
			{
				int _labelId = ToInt( _event, "stage_label_id" );
				if( SingletonScript<CollaboManagerScript>.Instance.GetEventInstance( _labelId.ToString() ) != null )
				{
					continue;
				}
				List<int> _links = new List<int>();
				if( _event.ContainsKey( "links" ) && _event[ "links" ] is List<object> )
				{
					foreach( object _link in (List<object>)_event[ "links" ] )
					{
						_links.Add( (int)(long)_link );
					}
				}
				SingletonScript<CollaboManagerScript>.Instance.RegisterCollaboInfo( new CollaboManagerScript.EventInfo(
					ToInt( _event, "id" ),
					_labelId,
					ToStr( _event, "name" ),
					ToStr( _event, "start_time" ),
					ToStr( _event, "end_time" ),
					ToStr( _event, "show_time" ),
					ToStr( _event, "hide_time" ),
					ToStr( _event, "link_url" ),
					ToInt( _event, "activate_unlock_num" ),
					ToInt( _event, "status" ),
					ToInt( _event, "serial_menu_index" ),
					_links ) );
			}
			_callback();
		} );
	}

	/// <summary>
	/// お知らせの一覧 [{priority, url}]
	/// </summary>
	public void GetInfomationList( Action<List<object>> _callback )
	{
		List<object> _list = GameServer.Informations();
		Reply( () => _callback( _list ) );
	}

	// ---------------------- << クリア >> --------------------------- //
	/// <summary>
	/// 問題(通し番号)ごとのクリア人数を GameData.StageSummary に入れる
	/// </summary>
	public void GetStageSummary( int _questionId, int _length, Action _callback )
	{
		int[] _summary = GameServer.StageSummary( _questionId, _length );
		Reply( () =>
		{
			if( GameData.StageSummary.Length < _questionId + _length )
			{
				Array.Resize( ref GameData.StageSummary, _questionId + _length );
			}
			Array.Copy( _summary, 0, GameData.StageSummary, _questionId, _length );
			_callback();
		} );
	}

	public void PostCleared( int _questionNo, int _drawCount )
	{
		GameServer.PostCleared( GameData.UserID, _questionNo, _drawCount );
	}

	public void PostRegisterFBUserId( string _fbUserId )
	{
		GameServer.RegisterFBUserId( GameData.UserID, _fbUserId );
	}

	/// <summary>
	/// Facebookの友達のクリア情報 {fb_friends_result:[...]}
	/// </summary>
	public void GetFriendClearInfo( int _questionNo, List<string> _fbFriends, Action<string> _callback )
	{
		string _json = GameServer.FriendClearInfo( _questionNo, _fbFriends );
		Reply( () => _callback( _json ) );
	}

	public void GetFriendClearInfo( List<string> _fbFriends, Action _callback )
	{
		Reply( _callback );
	}

	// ---------------------- << 招待 >> --------------------------- //
	/// <summary>
	/// 自分の招待コードを入力した人数(エラーは-1)
	/// </summary>
	public void GetCountUnlock( Action<int> _callback )
	{
		int _count = GameServer.CountUnlock( GameData.UserID );
		Reply( () => _callback( _count ) );
	}

	/// <summary>
	/// 招待コードの入力 1:成功 2:入力済み 3:無効 4:自分のコード 5:自分が無効
	/// </summary>
	public void PostUnlockKey( string _key, Action<long> _callback )
	{
		long _result = GameServer.PostUnlockKey( GameData.UserID, _key );
		Reply( () => _callback( _result ) );
	}

	// ---------------------- << コラボ >> --------------------------- //
	public void GetEventStageInfo( List<int> _clearedIds, int _eventId, Action<string> _callback = null )
	{
		string _json = GameServer.EventStageInfo( GameData.UserID, _clearedIds, _eventId );
		Reply( () =>
		{
			if( _callback != null )
			{
				_callback( _json );
			}
		} );
	}

	public void ConsumeSerialCode( int _eventId, string _code, Action<string> _callback )
	{
		string _json = GameServer.ConsumeSerialCode( GameData.UserID, _eventId, _code );
		Reply( () => _callback( _json ) );
	}

	// ---------------------- << セーブデータ引き継ぎ >> --------------------------- //
	/// <summary>
	/// 引き継ぎIDの発行: この端末のセーブデータ(takeover_data)とそのHMACを預ける
	/// </summary>
	public void SavedataTransferIdPublish( int _unlockCount, Action<string, int, string> _callback )
	{
		SaveData _save = new SaveData();
		_save.GetSaveData( _unlockCount );
		object _data = Json.Deserialize( _save.ToJson() );
		string _md5 = _save.ComputeHMACMD5( Json.Serialize( _data ) );
		string _json = Json.Serialize( new Dictionary<string, object> { { "takeover_data", _data } } );

		int _status;
		string _transferId;
		string _serverCode = GameServer.TransferPublish( GameData.UserID, _json, _md5, out _status, out _transferId );
		Reply( () => _callback( _serverCode, _status, _transferId ) );
	}

	public void SavedataTransferReceivedCode( string _transferId, Action<string, int> _callback )
	{
		int _status;
		string _serverCode = GameServer.TransferReceivedCode( _transferId, out _status );
		Reply( () => _callback( _serverCode, _status ) );
	}

	public void SavedataTransferStart( string _transferId, Action<string, string, string, int, string> _callback )
	{
		string _json, _md5, _sessionKey;
		int _status;
		string _serverCode = GameServer.TransferStart( _transferId, out _json, out _md5, out _status, out _sessionKey );
		Reply( () => _callback( _serverCode, _json, _md5, _status, _sessionKey ) );
	}

	public void SavedataTransferEnd( string _transferId, string _sessionKey, Action<string, int> _callback )
	{
		int _status;
		string _serverCode = GameServer.TransferEnd( _transferId, _sessionKey, out _status );
		Reply( () => _callback( _serverCode, _status ) );
	}

	public void SavedataTransferCancel( string _transferId, Action<string, int> _callback )
	{
		int _status;
		string _serverCode = GameServer.TransferCancel( _transferId, out _status );
		Reply( () => _callback( _serverCode, _status ) );
	}

	// ---------------------- << 通信中の表示 >> --------------------------- //
	public void ShowConnectView()
	{
		Debug.Log( "[Network] connect view shown" );
	}

	public void HideConnectView()
	{
		Debug.Log( "[Network] connect view hidden" );
	}

	public void ShowConnectSmallView()
	{
		Debug.Log( "[Network] small connect view shown" );
	}

	public void HideConnectSmallView()
	{
		Debug.Log( "[Network] small connect view hidden" );
	}

	public void HideConnectAll()
	{
		HideConnectView();
		HideConnectSmallView();
	}

	// ---------------------- << 内部関数 >> --------------------------- //
	// 応答は次のフレームに届く
	private void Reply( Action _answer )
	{
		StartCoroutine( ReplyNextFrame( _answer ) );
	}

	private IEnumerator ReplyNextFrame( Action _answer )
	{
		yield return null;
		_answer();
	}

	private static int ToInt( Dictionary<string, object> _dict, string _key )
	{
		return _dict.ContainsKey( _key ) && _dict[ _key ] is long ? (int)(long)_dict[ _key ] : 0;
	}

	private static string ToStr( Dictionary<string, object> _dict, string _key )
	{
		return _dict.ContainsKey( _key ) && _dict[ _key ] != null ? _dict[ _key ].ToString() : string.Empty;
	}
}
