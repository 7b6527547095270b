/*
 * Downloads an encoded hint movie for the current question, caches it, decodes it to a playable
 * file, plays it full screen, then deletes the cached files. Progress is reported through
 * HINT_MOVE_STATE. The file name is the HMAC-MD5 hex of the stage label, an underscore and the
 * question's unique id, with .bin for the download. StartMoveDownload sets DOWNLOAD, DownLoadMove
 * ends in ERROR or PLAY via PlayMoveDecode, PlayVideo sets END, and only Reset returns to WAIT.
 * HintMovieFileCheck just probes the server and reports in a dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using jp.co.lanvivia.physics.manager;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.client.layer;

public class HintMovieManagerScript : SingletonScript<HintMovieManagerScript>
{
	/// <summary>
	/// Prefixed to the decoded file's path so the player receives a file URL.
	/// </summary>
	private const string MOVE_PATH_HEAD = "file://";
	private const string BIN_EXTENSION = ".bin";
	/// <summary>
	/// ヒント動画の置き場所(末尾に/付き)
	/// </summary>
	public static string BaseUrl { get; set; } = "http://cdn.hintmovie.example/static/movie/hint/";
	/// <summary>
	/// The UTF-8 bytes of this string are the HMAC key in GetMD5Hash; changing it changes every
	/// file name requested from the server.
	/// </summary>
	private const string MD5_KEY = "YOUR_HMAC_KEY";

	public enum HINT_MOVE_STATE
	{
		WAIT,		//待機
		DOWNLOAD,	//DL中
		ERROR,		//エラー
		PLAY,		//再生中
		END			//終了（resetを呼ばないと再召喚されないよ）
	}

	/// <summary>
	/// Serialized so the current state is visible in the Inspector.
	/// </summary>
	[SerializeField]
	private HINT_MOVE_STATE m_State;

	/// <summary>
	/// Names without extension of files written to the cache; cleanup deletes both name and
	/// name.bin for each entry.
	/// </summary>
	private List<string> m_CacheSaveFileList = new List<string>();		// キャッシュの管理
	private string m_GetMoveData		= string.Empty;	// 取得した動画情報（デバッグ用に使う）
	private string m_ErrorCode			= string.Empty;	// エラーコード（デバッグ用に使う）

	public HINT_MOVE_STATE GetState()
	{
		return m_State;
	}

	public string GetMoveData
	{
		get { return m_GetMoveData; }
	}

	public string ErrorCode
	{
		get { return m_ErrorCode; }
	}

	void Awake()
	{
		//シーンを跨いで持つ際は先のやつに破壊させる
		if (this != HintMovieManagerScript.Instance)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad (gameObject);
	}

# region MonoBehaveiourをいじる

	void Start ()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Runs on resume: cached files are deleted, and a movie still marked PLAY is moved to END
		// so the state does not stay at PLAY.
		if ( !pauseStatus )
		{
			RemoveMoveFileAll ();
			if ( m_State == HINT_MOVE_STATE.PLAY )//再生を中途半端に終了した場合は強制終了
			{
				m_State = HINT_MOVE_STATE.END;
			}
		}
	}

	void OnDestroy()
	{
		RemoveMoveFileAll ();
	}

	void OnApplicationQuit()
	{
		RemoveMoveFileAll ();
	}

	void Update ()
	{
	}

# endregion

	/// <summary>
	/// 動画情報取得する前にメタ情報を取っておくぞ。
	/// </summary>
	/// <returns>The move file coroutine.</returns>
	/// <param name="_label">Label.</param>
	/// <param name="_questionId">Question identifier.</param>
	/// <param name="_qNo">Q no.</param>
	public IEnumerator HintMovieFileCheck(string _label, int _questionId, int _qNo)
	{
		// Same naming as StartMoveDownload, e.g. the label's 32-hex-digit hash followed by "_12"
		// for unique id 12.
		string _fileName = GetMD5Hash (_label) + "_" + _questionId;
		yield return StartCoroutine (FileCheck (_fileName, _label, _questionId, _qNo));
	}

	private IEnumerator FileCheck(string _fileName, string _label, int _questionId, int _qNo)
	{
		string _fileNameExt = _fileName + BIN_EXTENSION;
		string _url = BaseUrl + _fileNameExt;

		using (WWW _www = new WWW(_url))
		{
			// ファイルがダウンロードし終えるのを待つ
			while (!_www.isDone)
			{
				yield return null;
			}

			// Both branches show the label, question number, unique id and file name in a dialog.
			// On error the same text is also written to a HintMovie folder beside the data path,
			// and that folder must exist for File.WriteAllText to succeed.
			if (_www.error != null)
			{//エラー発生
				string _text = _label +" : " + _qNo + " : UID[" + _questionId + "]\n";
				// The chained assignment also adds a newline to _fileName itself before appending
				// it.
				_text += _fileName = _fileName + "\n";
				_text += _www.error;
				//iOS端末ではどうやっても取得できなかったので、不具合発生時はファイルを吐き出すようにしておく
				string _path = Application.dataPath + "/../HintMovie/" + _label + "_" + _qNo + ".txt";
				File.WriteAllText(_path, _text);
				SingletonScript<UtilityManagerScript>.Instance.CreateCommonDialogCanvas (_text ,"ok", () =>
					{
					},26, false);
			}
			else
			{//エラーなし
				string _text = _label +" : " + _qNo + " : UID[" + _questionId + "]\n";
				_text += _fileName = _fileName + "\n";
				_text += "File Exist";
				SingletonScript<UtilityManagerScript>.Instance.CreateCommonDialogCanvas (_text ,"ok", () =>
					{
					},26, false);
			}
		}
		// Keeps the coroutine alive half a second after the dialog appears before the caller's
		// yield resumes.
		yield return new WaitForSeconds (0.5f);
	}

	/// <summary>
	/// 動画データ取得開始（ここからMD5ハッシュで名前作る）
	/// </summary>
	public void StartMoveDownload ()
	{
		StageComposition.Data _stageCompoData = GameData.CurrentStage;
		string _label = _stageCompoData.stage.displayedStageName;
		// The question is picked by GameData.PlayMenuItemIdx within the current stage; a negative
		// unique id ends here with state ERROR and no request.
		int _uniqueId = (int)_stageCompoData.stage.questions[GameData.PlayMenuItemIdx].questionUID;
		Debug.Log ("*** UNIQUE : " + _uniqueId);
		if (_uniqueId < 0)
		{
			Debug.Log ("QuestionConsecutiveNumbers ERROR");
			m_State = HINT_MOVE_STATE.ERROR;
			return ;
		}
		string _fileName = GetMD5Hash (_label) + "_" + _uniqueId;
		// Kept for inspection through GetMoveData.
		m_GetMoveData = "\n stageLabel : " + _label + "\n uniqueID : " + _uniqueId + "\n fileName : " + _fileName;
		Debug.Log (m_GetMoveData);

		this.StartMoveDownload (_fileName);
	}

	/// <summary>
	/// DLの実行開始
	/// </summary>
	/// <param name="_fileName">File name.</param>
	public void StartMoveDownload(string _fileName)
	{
		//DLを二回走らせないように
		if( m_State == HINT_MOVE_STATE.DOWNLOAD )	return;

		m_ErrorCode	= string.Empty;
		m_State = HINT_MOVE_STATE.DOWNLOAD;
		StartCoroutine (DownLoadMove (_fileName));
	}

	// ヒント動画データをダウンロードしてくる
	private IEnumerator DownLoadMove(string _fileName)
	{
		// キャッシュするファイルを削除する（存在していなければ空振りするだけ）
		RemoveMoveFile (_fileName);

		// The request URL is BaseUrl, then the name, then .bin; the cached copy keeps that .bin
		// name.
		string _fileNameExt = _fileName + BIN_EXTENSION;
		string _url = BaseUrl + _fileNameExt;
		Debug.Log ("URL = " + _url);

		bool _isError = false;

		// Polls isDone once per frame; the using block disposes the request after the result is
		// handled.
		using (WWW _www = new WWW(_url))
		{
			// ファイルがダウンロードし終えるのを待つ
			while (!_www.isDone)
			{
				yield return null;
			}

			if (_www.error != null)
			{
				_isError = true;
				// エラー文字列を保持しておく
				m_ErrorCode = _www.error;
				Debug.LogError (_www.error);
			}
			else
			{
				Debug.Log ("Download Success!");
				// ダウンロードが成功したら、キャッシュ領域に保存
				using( BinaryWriter _fileBinary = new BinaryWriter(new FileStream( GetCachePath(_fileNameExt), FileMode.Create)) )
				{
					// FileMode.Create overwrites any existing file of that name.
					_fileBinary.Write( _www.bytes );
				}
				// The name is recorded without .bin so cleanup can remove both the encoded and
				// decoded copies.
				m_CacheSaveFileList.Add( _fileName );
			}
		}

		// The file's existence is checked again after writing; on failure every tracked cached
		// file is removed, not only this one.
		if ( _isError || !IsChacheFileExists (_fileNameExt) )
		{
			// エラー吐いた場合か上記処理が失敗した場合、作られたファイルを削除する
			m_State = HINT_MOVE_STATE.ERROR;
			RemoveMoveFileAll ();
		}
		else
		{
			// デコードして再生に進む
			PlayMoveDecode (_fileName);
		}
	}

# region 前動画再生（エンバイロメントがこれしか使えなかったから、苦肉の策）

	private void PlayMoveDecode(string _fileName)
	{
		// State becomes PLAY before decoding; "<cache>/<name>.bin" is decoded and written to
		// "<cache>/<name>", which is what gets played.
		m_State = HINT_MOVE_STATE.PLAY;
		string _chcheFilePath = GetCachePath( _fileName );
		byte[] _data = EZEncrypt.Decode(_chcheFilePath + BIN_EXTENSION);
		File.WriteAllBytes( _chcheFilePath, _data );
		StartCoroutine ( PlayVideo( MOVE_PATH_HEAD + _chcheFilePath ) );
	}

	/// <summary>
	/// 動画再生処理
	/// </summary>
	/// <param name="_filepath"></param>
	private IEnumerator PlayVideo( string _filepath )
	{
		// On devices this call pauses Unity during playback, so the end-of-frame yields resume
		// after the movie closes, and then the files are deleted and state set to END.
		Handheld.PlayFullScreenMovie( _filepath );
		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		RemoveMoveFileAll ();
		m_State = HINT_MOVE_STATE.END;
	}
#endregion

#region ファイル削除系

	/// <summary>
	/// Takes a name with its extension, unlike RemoveMoveFile, which takes the bare name.
	/// </summary>
	private bool IsChacheFileExists(string _fileName)
	{
		string _path = GetCachePath( _fileName );
		bool _isExists = File.Exists( _path );
		return _isExists;
	}

	private string GetCachePath(string _fileName)
	{
		return Application.temporaryCachePath + "/" + _fileName;
	}

	//指定したキャッシュファイル削除
	private void RemoveMoveFile(string _fileName)
	{
		// Ignores a null or empty name; otherwise deletes the decoded file and its .bin if present
		// and drops the name from the tracking list.
		if (string.IsNullOrEmpty (_fileName))
			return;

		string _path = GetCachePath (_fileName);
		if (File.Exists (_path))
			File.Delete (_path);

		if (File.Exists (_path + BIN_EXTENSION))
			File.Delete (_path + BIN_EXTENSION);

		if (m_CacheSaveFileList.IndexOf (_fileName) >= 0)
			m_CacheSaveFileList.Remove (_fileName);
	}

	//作ったキャッシュファイルを削除
	private void RemoveMoveFileAll()
	{
		// Only files recorded in m_CacheSaveFileList are deleted; the list is cleared after the
		// loop, since removing entries inside foreach would break the enumeration.
		foreach (string _fileName in m_CacheSaveFileList)
		{
			if (string.IsNullOrEmpty (_fileName))
				continue;

			string _path = GetCachePath (_fileName);
			if (File.Exists (_path))
				File.Delete (_path);

			if (File.Exists (_path + BIN_EXTENSION))
				File.Delete (_path + BIN_EXTENSION);
		}
		m_CacheSaveFileList.Clear ();
	}
#endregion

	public void Reset()
	{
		// The only code that sets WAIT; END and ERROR persist until this is called.
		m_State = HINT_MOVE_STATE.WAIT;
	}

	/// <summary>
	/// MD5ハッシュを作る( 指定されたデータからハッシュ演算を行い文字列にして返す)
	/// </summary>
	/// <returns>The M d5 hash.</returns>
	/// <param name="pKey">P key.</param>
	/// <param name="pData">P data.</param>
	private string GetMD5Hash(byte[] pKey, byte[] pData)
	{
		// HMAC-MD5 yields 16 bytes, each formatted as two lower-case hex digits, so the result is
		// always 32 characters.
		using (HMACMD5 _md5 = new HMACMD5(pKey))
		{
			_md5.Initialize();
			// 指定されたデータからハッシュ演算を行う
			byte[] _data = _md5.ComputeHash(pData);
			// 演算結果を文字列に変換
			string _ret = "";
			for (int i = 0; i < _data.Length; i++)
			{
				_ret += _data[i].ToString("x2");
			}
			return _ret;
		}
	}

	/// <summary>
	/// MD5ハッシュ作るための用意
	/// </summary>
	/// <returns>The M d5 hash.</returns>
	/// <param name="pSrc">P source.</param>
	private string GetMD5Hash(string pSrc)
	{
		//エンコーディング
		UTF8Encoding _uTF8Encoding = new UTF8Encoding();
		// md5のキーと元となる文字列を渡す
		return GetMD5Hash(_uTF8Encoding.GetBytes(MD5_KEY), _uTF8Encoding.GetBytes(pSrc));
	}
}
