// Stand-in for the game's server: the main game's own server, which the game reaches only through NetworkManagerScript
// (no URL of it appears anywhere in the code). It answers as a server with this machine's devices' data would: from
// what the devices told it (users and their invite keys, keys entered, clears posted, Facebook ids, published save
// transfers, serial codes used) and what its operator told it (app versions, news, collabo events), with no fixed
// answers. The host gives it the operator's news and collabo event shipped beside it (GameServer.seed.json).
// Everything is kept in one JSON file, server.json, in GameServer.Root: $Q_SERVER_ROOT, else "q-server" in the system
// temp folder, which every data root on this machine shares, so that two hosts with different data roots
// exchange a save transfer code through it. A test points Root at a folder of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MiniJSON;

public static class GameServer
{
	// ---------------------- << 定数定義 >> --------------------------- //
	// 引き継ぎの状態コード(サーバーコードと一緒に返す)
	public const int STATUS_OK				= 0;
	public const int STATUS_NOT_RECEIVED	= 330;	// 発行した端末がコードの受け取りをまだ知らせていない
	public const int STATUS_USED			= 553;	// 引き継ぎ済み

	// 招待コードの結果
	public const long UNLOCK_KEY_OK				= 1;
	public const long UNLOCK_KEY_USED			= 2;	// この端末はもう招待コードを入力している
	public const long UNLOCK_KEY_INVALID		= 3;	// 存在しないコード
	public const long UNLOCK_KEY_OWN			= 4;	// 自分のコード
	public const long UNLOCK_KEY_INVALID_SELF	= 5;	// 入力した端末のユーザーが存在しない

	// シリアルコードの結果
	public const int SERIAL_OK				= 0;
	public const int SERIAL_UNKNOWN			= 10400001;
	public const int SERIAL_USED			= 10400002;
	public const int SERIAL_OUT_OF_PERIOD	= 10400003;

	// イベントの状態(CollaboBase.EventStateの並び)
	private const int EVENT_DEFAULT	= 0;
	private const int EVENT_SHOW	= 1;
	private const int EVENT_OPEN	= 2;
	private const int EVENT_CLOSE	= 3;
	private const int EVENT_HIDE	= 4;

	private const double TRANSFER_VALID_HOURS = 24;		// 引き継ぎIDの有効期限
	private const string CODE_CHARS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

	private static string s_Root;

	/// <summary>
	/// 保存先のフォルダ
	/// </summary>
	public static string Root
	{
		get
		{
			if( !string.IsNullOrEmpty(s_Root) ){ return s_Root; }
			string _env = Environment.GetEnvironmentVariable("Q_SERVER_ROOT");
			return string.IsNullOrEmpty(_env) ? Path.Combine(Path.GetTempPath(), "q-server") : _env;
		}
		set { s_Root = value; }
	}

	// ---------------------- << 運営から >> --------------------------- //
	/// <summary>
	/// プラットフォームの最新版と審査中の版(審査中の版はレビューモードで動く)
	/// </summary>
	public static void SetAppVersion( string _platform, string _latestVersion, string _reviewVersion )
	{
		Transact(_db => {
			Dict(_db, "versions")[_platform] = new Dictionary<string, object> {
				{ "latest", _latestVersion ?? string.Empty }, { "review", _reviewVersion ?? string.Empty } };
			return 0;
		});
	}

	/// <summary>
	/// お知らせ(WebViewで開くURL)を追加する
	/// </summary>
	public static void AddInformation( int _priority, string _url )
	{
		Transact(_db => {
			List(_db, "informations").Add(new Dictionary<string, object> { { "priority", (long)_priority }, { "url", _url } });
			return 0;
		});
	}

	/// <summary>
	/// コラボイベントを登録する(同じidは置き換え)。JSONはdb.stage_collaboの列
	/// {id, stage_label_id, name, start_time, end_time, show_time, hide_time ("yyyy-MM-dd HH:mm:ss"), link_url,
	///  activate_unlock_num, serial_menu_index, links:[stage_label_id]}
	/// とイベントページ page:{top_description, bot_description, notachieved, limited, icon_url, banner_url,
	///  end_message_format, new_serial_message, rewards:[{index, no, neednum, neednumstr, itemname, imgurl, serial}]}、
	/// 入力を受け付けるシリアル serials:{code: 開放数}、結果の文言 messages:{"0"|"10400001"|...: text}
	/// </summary>
	public static void AddEvent( string _json )
	{
		var _event = Json.Deserialize(_json) as Dictionary<string, object>;
		if( _event == null ){ throw new ArgumentException("not a JSON object", "_json"); }
		Transact(_db => {
			List<object> _events = List(_db, "events");
			_events.RemoveAll(_e => Int((_e as Dictionary<string, object>), "id") == Int(_event, "id"));
			_events.Add(_event);
			return 0;
		});
	}

	/// <summary>
	/// 運営のデータ(JSONファイル {informations:[{priority, url}], events:[AddEventのJSON]})を入れる。お知らせは置き換える。
	/// 画像のURLの$ASSETSはアセットサーバー(ポートは起動時に決まる)のアドレス
	/// </summary>
	public static void Seed( string _file, string _assetsUrl )
	{
		var _seed = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(_file).Replace("$ASSETS", _assetsUrl));
		Transact(_db => { _db["informations"] = _seed["informations"]; return 0; });
		foreach( object _event in (List<object>)_seed["events"] ){ AddEvent(Json.Serialize(_event)); }
	}

	// ---------------------- << ユーザー >> --------------------------- //
	/// <summary>
	/// ユーザー情報 {ユーザーID, 招待コード}。IDが空なら新しいユーザーを作り、知らないIDなら端末の持つコードで登録する
	/// </summary>
	public static string[] GetUser( string _userId, string _unlockKey )
	{
		return Transact(_db => {
			Dictionary<string, object> _users = Dict(_db, "users");
			if( string.IsNullOrEmpty(_userId) ){
				do { _userId = NewCode(10, "0123456789"); } while( _users.ContainsKey(_userId) );
			}
			var _user = _users.ContainsKey(_userId) ? (Dictionary<string, object>)_users[_userId] : null;
			if( _user == null ){
				string _key = _unlockKey;
				while( string.IsNullOrEmpty(_key) || _users.Values.Any(_u => Str(_u, "key") == _key) ){ _key = NewCode(8, CODE_CHARS); }
				_user = new Dictionary<string, object> { { "key", _key } };
				_users[_userId] = _user;
			}
			return new[] { _userId, Str(_user, "key") };
		});
	}

	/// <summary>
	/// 招待コードを入力する
	/// </summary>
	public static long PostUnlockKey( string _userId, string _key )
	{
		return Transact(_db => {
			var _user = User(_db, _userId);
			if( _user == null ){ return UNLOCK_KEY_INVALID_SELF; }
			_key = (_key ?? string.Empty).Trim().ToUpperInvariant();
			if( Str(_user, "key") == _key ){ return UNLOCK_KEY_OWN; }
			if( _key.Length == 0 || !Dict(_db, "users").Values.Any(_u => Str(_u, "key") == _key) ){ return UNLOCK_KEY_INVALID; }
			if( !string.IsNullOrEmpty(Str(_user, "entered_key")) ){ return UNLOCK_KEY_USED; }
			_user["entered_key"] = _key;
			return UNLOCK_KEY_OK;
		});
	}

	/// <summary>
	/// 自分の招待コードを入力したユーザーの数(知らないユーザーは-1)
	/// </summary>
	public static int CountUnlock( string _userId )
	{
		return Transact(_db => {
			var _user = User(_db, _userId);
			if( _user == null ){ return -1; }
			string _key = Str(_user, "key");
			return Dict(_db, "users").Values.Count(_u => Str(_u, "entered_key") == _key);
		});
	}

	public static void RegisterFBUserId( string _userId, string _fbUserId )
	{
		Transact(_db => {
			var _user = User(_db, _userId);
			if( _user != null ){ _user["fb_id"] = _fbUserId; }
			return 0;
		});
	}

	// ---------------------- << クリア >> --------------------------- //
	/// <summary>
	/// 問題(通し番号)のクリアを記録する。線の本数は少ない方を残す
	/// </summary>
	public static void PostCleared( string _userId, int _questionNo, int _drawCount )
	{
		Transact(_db => {
			if( User(_db, _userId) == null ){ return 0; }
			Dictionary<string, object> _clears = Dict(Dict(_db, "clears"), _questionNo.ToString());
			if( !_clears.ContainsKey(_userId) || (long)_clears[_userId] > _drawCount ){
				_clears[_userId] = (long)_drawCount;
			}
			return 0;
		});
	}

	/// <summary>
	/// 問題(通し番号)ごとのクリアした人数
	/// </summary>
	public static int[] StageSummary( int _questionNo, int _length )
	{
		return Transact(_db => {
			Dictionary<string, object> _clears = Dict(_db, "clears");
			return Enumerable.Range(_questionNo, _length)
				.Select(_q => _clears.ContainsKey(_q.ToString()) ? ((Dictionary<string, object>)_clears[_q.ToString()]).Count : 0)
				.ToArray();
		});
	}

	/// <summary>
	/// Facebookの友達のうち問題をクリアした人 {fb_friends_result:[{fb_id, draw_count}]}
	/// </summary>
	public static string FriendClearInfo( int _questionNo, List<string> _fbFriends )
	{
		return Transact(_db => {
			var _result = new List<object>();
			Dictionary<string, object> _clears = Dict(Dict(_db, "clears"), _questionNo.ToString());
			foreach( KeyValuePair<string, object> _user in Dict(_db, "users") ){
				string _fbId = Str(_user.Value, "fb_id");
				if( string.IsNullOrEmpty(_fbId) || _fbFriends == null || !_fbFriends.Contains(_fbId) || !_clears.ContainsKey(_user.Key) ){ continue; }
				_result.Add(new Dictionary<string, object> { { "fb_id", _fbId }, { "draw_count", _clears[_user.Key] } });
			}
			return Json.Serialize(new Dictionary<string, object> { { "fb_friends_result", _result } });
		});
	}

	// ---------------------- << 起動時の情報 >> --------------------------- //
	/// <summary>
	/// 版の状態: 審査中の版ならレビューモード、最新版より古ければアップデートのお知らせ
	/// </summary>
	public static void GetContext( string _platform, string _appVersion, out bool _isReviewMode, out bool _isUpdateAnnounce )
	{
		var _version = Transact(_db => {
			Dictionary<string, object> _versions = Dict(_db, "versions");
			return _versions.ContainsKey(_platform ?? string.Empty) ? (Dictionary<string, object>)_versions[_platform] : null;
		});
		string _review = Str(_version, "review");
		string _latest = Str(_version, "latest");
		_isReviewMode = !string.IsNullOrEmpty(_review) && _review == _appVersion;
		_isUpdateAnnounce = !string.IsNullOrEmpty(_latest) && CompareVersion(_latest, _appVersion) > 0;
	}

	public static List<object> Informations()
	{
		return Transact(_db => new List<object>(List(_db, "informations")));
	}

	/// <summary>
	/// 登録されているイベント。statusは今の時刻から決まるイベントの状態
	/// </summary>
	public static List<Dictionary<string, object>> Events()
	{
		return Transact(_db => List(_db, "events").OfType<Dictionary<string, object>>().Select(_e => {
			var _copy = new Dictionary<string, object>(_e);
			_copy["status"] = (long)EventStatus(_e);
			return _copy;
		}).ToList());
	}

	// ---------------------- << コラボ >> --------------------------- //
	/// <summary>
	/// イベントページの内容。報酬のシリアルはクリア数が必要数に届いたものだけ見せる。知らないイベントはnull
	/// </summary>
	public static string EventStageInfo( string _userId, List<int> _clearedIds, int _eventId )
	{
		return Transact(_db => {
			Dictionary<string, object> _event = FindEvent(_db, _eventId);
			if( _event == null ){ return null; }
			var _page = (_event.ContainsKey("page") ? _event["page"] as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
			string _notAchieved = Str(_page, "notachieved");
			int _cleared = _clearedIds == null ? 0 : _clearedIds.Count;

			var _list = new List<object>();
			int _achieved = 0;
			foreach( var _reward in (_page.ContainsKey("rewards") ? _page["rewards"] as List<object> : null) ?? new List<object>() ){
				var _item = new Dictionary<string, object>((Dictionary<string, object>)_reward);
				if( _cleared >= Int(_item, "neednum") ){
					_achieved++;
				} else {
					_item["serial"] = _notAchieved;
				}
				_list.Add(_item);
			}

			// 新しく見せたシリアルがあればお知らせ
			Dictionary<string, object> _seen = Dict(Dict(_db, "serial_seen"), _eventId.ToString());
			string _userKey = _userId ?? string.Empty;
			bool _isNew = _achieved > (_seen.ContainsKey(_userKey) ? (long)_seen[_userKey] : 0);
			_seen[_userKey] = (long)_achieved;

			return Json.Serialize(new Dictionary<string, object> {
				{ "top", new Dictionary<string, object> { { "description", Str(_page, "top_description") } } },
				{ "bot", new Dictionary<string, object> {
					{ "description", Str(_page, "bot_description") }, { "notachieved", _notAchieved }, { "list", _list } } },
				{ "limited", Str(_page, "limited") },
				{ "icon_url", Str(_page, "icon_url") },
				{ "banner_url", Str(_page, "banner_url") },
				{ "end_message_format", Str(_page, "end_message_format") },
				{ "issu_serialcode_message", _isNew ? Str(_page, "new_serial_message") : string.Empty },
			});
		});
	}

	/// <summary>
	/// シリアルコードを使う {message, status_code, unlockNum, unlockSum}。知らないイベントはnull
	/// </summary>
	public static string ConsumeSerialCode( string _userId, int _eventId, string _code )
	{
		return Transact(_db => {
			Dictionary<string, object> _event = FindEvent(_db, _eventId);
			if( _event == null ){ return null; }
			var _serials = (_event.ContainsKey("serials") ? _event["serials"] as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
			Dictionary<string, object> _uses = Dict(Dict(_db, "serial_uses"), _eventId.ToString());
			string _userKey = _userId ?? string.Empty;
			_code = (_code ?? string.Empty).Trim();

			int _status;
			long _unlockNum = 0;
			if( EventStatus(_event) != EVENT_OPEN ){
				_status = SERIAL_OUT_OF_PERIOD;
			} else if( !_serials.ContainsKey(_code) ){
				_status = SERIAL_UNKNOWN;
			} else if( _uses.ContainsKey(_code) ){
				_status = SERIAL_USED;
			} else {
				_status = SERIAL_OK;
				_unlockNum = (long)_serials[_code];
				_uses[_code] = _userKey;
			}
			long _unlockSum = _uses.Where(_u => (string)_u.Value == _userKey && _serials.ContainsKey(_u.Key)).Sum(_u => (long)_serials[_u.Key]);

			var _messages = _event.ContainsKey("messages") ? _event["messages"] as Dictionary<string, object> : null;
			string _message = _messages != null && _messages.ContainsKey(_status.ToString()) ? (string)_messages[_status.ToString()] : DefaultSerialMessage(_status);
			return Json.Serialize(new Dictionary<string, object> {
				{ "message", _message }, { "status_code", (long)_status }, { "unlockNum", _unlockNum }, { "unlockSum", _unlockSum } });
		});
	}

	// ---------------------- << セーブデータ引き継ぎ >> --------------------------- //
	/// <summary>
	/// 引き継ぎIDを発行して、端末のデータ(takeover_dataとそのHMAC)を預かる。同じユーザーの前のIDは無効になる
	/// </summary>
	public static string TransferPublish( string _userId, string _json, string _md5, out int _status, out string _transferId )
	{
		string _id = null;
		string _code = Transact(_db => {
			if( User(_db, _userId) == null ){ return "401"; }
			Dictionary<string, object> _transfers = Dict(_db, "transfers");
			foreach( Dictionary<string, object> _t in _transfers.Values ){
				if( Str(_t, "user") == _userId && (Str(_t, "state") == "published" || Str(_t, "state") == "received") ){
					_t["state"] = "cancelled";
				}
			}
			do { _id = NewCode(10, CODE_CHARS); } while( _transfers.ContainsKey(_id) );
			_transfers[_id] = new Dictionary<string, object> {
				{ "user", _userId }, { "json", _json }, { "md5", _md5 }, { "state", "published" },
				{ "session", string.Empty }, { "published_at", DateTimeOffset.UtcNow.ToUnixTimeSeconds() } };
			return "200";
		});
		_status = STATUS_OK;
		_transferId = _code == "200" ? _id : string.Empty;
		return _code;
	}

	/// <summary>
	/// 発行したIDを受け取ったことを知らせる
	/// </summary>
	public static string TransferReceivedCode( string _transferId, out int _status )
	{
		int _s = STATUS_OK;
		string _code = Transact(_db => {
			var _t = Transfer(_db, _transferId, false);
			if( _t == null ){ return "401"; }
			switch( Str(_t, "state") ){
			case "published":	_t["state"] = "received";	return "200";
			case "received":	return "200";
			default:			_s = STATUS_USED;			return "400";
			}
		});
		_status = _s;
		return _code;
	}

	/// <summary>
	/// 引き継ぎを始める: 預かったデータとHMAC、終了の確認に使うセッションキーを渡す
	/// </summary>
	public static string TransferStart( string _transferId, out string _json, out string _md5, out int _status, out string _sessionKey )
	{
		string _j = string.Empty, _m = string.Empty, _k = string.Empty;
		int _s = STATUS_OK;
		string _code = Transact(_db => {
			var _t = Transfer(_db, _transferId, false);
			if( _t == null ){ return "401"; }
			switch( Str(_t, "state") ){
			case "published":
				_s = STATUS_NOT_RECEIVED;
				return "400";
			case "received":
			case "started":
				_k = NewCode(32, "0123456789abcdef");
				_t["session"] = _k;
				_t["state"] = "started";
				_j = Str(_t, "json");
				_m = Str(_t, "md5");
				return "200";
			default:
				_s = STATUS_USED;
				return "400";
			}
		});
		_json = _j; _md5 = _m; _status = _s; _sessionKey = _k;
		return _code;
	}

	/// <summary>
	/// 引き継ぎの終了(同じセッションなら何度でも成功)
	/// </summary>
	public static string TransferEnd( string _transferId, string _sessionKey, out int _status )
	{
		_status = STATUS_OK;
		return Transact(_db => {
			var _t = Transfer(_db, _transferId, true);
			if( _t == null ){ return "401"; }
			string _state = Str(_t, "state");
			if( _state != "started" && _state != "ended" ){ return "400"; }
			if( Str(_t, "session") != _sessionKey ){ return "401"; }
			_t["state"] = "ended";
			return "200";
		});
	}

	/// <summary>
	/// 発行したIDを取り消す(引き継ぎが始まっていたら取り消せない)
	/// </summary>
	public static string TransferCancel( string _transferId, out int _status )
	{
		int _s = STATUS_OK;
		string _code = Transact(_db => {
			var _t = Transfer(_db, _transferId, false);
			if( _t == null ){ return "400"; }
			switch( Str(_t, "state") ){
			case "started":
			case "ended":
				_s = STATUS_USED;
				return "400";
			default:
				_t["state"] = "cancelled";
				return "200";
			}
		});
		_status = _s;
		return _code;
	}

	// ---------------------- << 内部関数 >> --------------------------- //
	// server.jsonを排他で開いて読み、処理して書き戻す(別のプロセスとも順番に)
	private static T Transact<T>( Func<Dictionary<string, object>, T> _operation )
	{
		Directory.CreateDirectory(Root);
		string _path = Path.Combine(Root, "server.json");
		for( int _try = 0; ; _try++ ){
			FileStream _stream;
			try {
				_stream = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			} catch( IOException ) when ( _try < 250 ) {
				Thread.Sleep(20);
				continue;
			}
			using( _stream ){
				string _text;
				using( var _reader = new StreamReader(_stream, Encoding.UTF8, false, 4096, true) ){ _text = _reader.ReadToEnd(); }
				var _db = (_text.Length > 0 ? Json.Deserialize(_text) as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
				T _result = _operation(_db);
				byte[] _bytes = Encoding.UTF8.GetBytes(Json.Serialize(_db));
				_stream.SetLength(0);
				_stream.Write(_bytes, 0, _bytes.Length);
				return _result;
			}
		}
	}

	private static Dictionary<string, object> Dict( Dictionary<string, object> _parent, string _key )
	{
		var _dict = _parent.ContainsKey(_key) ? _parent[_key] as Dictionary<string, object> : null;
		if( _dict == null ){ _dict = new Dictionary<string, object>(); _parent[_key] = _dict; }
		return _dict;
	}

	private static List<object> List( Dictionary<string, object> _parent, string _key )
	{
		var _list = _parent.ContainsKey(_key) ? _parent[_key] as List<object> : null;
		if( _list == null ){ _list = new List<object>(); _parent[_key] = _list; }
		return _list;
	}

	private static string Str( object _dict, string _key )
	{
		var _d = _dict as Dictionary<string, object>;
		return _d != null && _d.ContainsKey(_key) && _d[_key] != null ? _d[_key].ToString() : string.Empty;
	}

	private static long Int( Dictionary<string, object> _dict, string _key )
	{
		return _dict != null && _dict.ContainsKey(_key) && _dict[_key] is long ? (long)_dict[_key] : 0;
	}

	private static Dictionary<string, object> User( Dictionary<string, object> _db, string _userId )
	{
		Dictionary<string, object> _users = Dict(_db, "users");
		return !string.IsNullOrEmpty(_userId) && _users.ContainsKey(_userId) ? _users[_userId] as Dictionary<string, object> : null;
	}

	// 取り消したもの、期限切れ(終了の確認以外)は無いものとする
	private static Dictionary<string, object> Transfer( Dictionary<string, object> _db, string _transferId, bool _forEnd )
	{
		Dictionary<string, object> _transfers = Dict(_db, "transfers");
		string _id = (_transferId ?? string.Empty).Trim().ToUpperInvariant();
		var _t = _transfers.ContainsKey(_id) ? _transfers[_id] as Dictionary<string, object> : null;
		if( _t == null || Str(_t, "state") == "cancelled" ){ return null; }
		bool _expired = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - Int(_t, "published_at") > TRANSFER_VALID_HOURS * 3600;
		return _expired && !_forEnd ? null : _t;
	}

	private static Dictionary<string, object> FindEvent( Dictionary<string, object> _db, int _eventId )
	{
		return List(_db, "events").OfType<Dictionary<string, object>>().FirstOrDefault(_e => Int(_e, "id") == _eventId);
	}

	// 表示開始 → 開始 → 終了 → 非表示 の時刻で状態が決まる
	private static int EventStatus( Dictionary<string, object> _event )
	{
		DateTime _now = DateTime.Now;
		if( _now < Time(_event, "show_time") ){ return EVENT_DEFAULT; }
		if( _now < Time(_event, "start_time") ){ return EVENT_SHOW; }
		if( _now < Time(_event, "end_time") ){ return EVENT_OPEN; }
		if( _now < Time(_event, "hide_time") ){ return EVENT_CLOSE; }
		return EVENT_HIDE;
	}

	private static DateTime Time( Dictionary<string, object> _event, string _key )
	{
		DateTime _time;
		return DateTime.TryParse(Str(_event, _key), CultureInfo.InvariantCulture, DateTimeStyles.None, out _time) ? _time : DateTime.MinValue;
	}

	private static string DefaultSerialMessage( int _status )
	{
		switch( _status ){
		case SERIAL_OK:				return "シリアルコードを受け付けました。";
		case SERIAL_UNKNOWN:		return "シリアルコードが正しくありません。";
		case SERIAL_USED:			return "このシリアルコードは使用済みです。";
		default:					return "シリアルコードの受付期間外です。";
		}
	}

	// 1.10.0 > 1.9.0 のように数字ごとに比べる
	private static int CompareVersion( string _a, string _b )
	{
		string[] _x = _a.Split('.');
		string[] _y = (_b ?? string.Empty).Split('.');
		for( int i = 0; i < Math.Max(_x.Length, _y.Length); i++ ){
			int _p, _q;
			int.TryParse(i < _x.Length ? _x[i] : "0", out _p);
			int.TryParse(i < _y.Length ? _y[i] : "0", out _q);
			if( _p != _q ){ return _p.CompareTo(_q); }
		}
		return 0;
	}

	private static string NewCode( int _length, string _chars )
	{
		var _code = new StringBuilder(_length);
		for( int i = 0; i < _length; i++ ){
			_code.Append(_chars[RandomNumberGenerator.GetInt32(_chars.Length)]);
		}
		return _code.ToString();
	}
}
