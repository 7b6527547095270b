using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using jp.co.lanvivia.physics.arrangement;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.collabo;
using jp.co.lanvivia.physics.messaging;
using jp.co.zenvelia.resman.res;

/// <summary>
/// ユーティリティー管理スクリプトクラス
/// </summary>
public class UtilityManagerScript : SingletonScript<UtilityManagerScript>
{
//---------------------------------------------
// const
//---------------------------------------------
	/// <summary>
	/// 一時スクリーンショットの保存先
	/// </summary>
	private const string TEMP_SCREEN_SHOT = "/screen_tmp.png";

	/// <summary>
	/// システムスプライト アトラスPath
	/// </summary>
	private const string SYSTEM_SPRITE_PATH = "Texture/atlas/ui_000015_system";

	/// <summary>
	/// フォント アトラスPath
	/// </summary>
	private const string FONT_ATLAS_PATH = "Texture/font/font_64";

	/// <summary>
	/// フォント スプライトの名前
	/// </summary>
	private const string FONT_SPRITE_PATH = "font_64_{id}";

	/// <summary>
	/// StageCompositionのMD5チェックキー
	/// </summary>
	private const string STAGE_COMPOSITION_MD5_KEY	= "YOUR_STAGE_COMPOSITION_MD5_KEY";

	/// <summary>
	/// XMLの容器
	/// </summary>
	private const string STAGE_COMPOSITION_ROOT = "http://cdn.example/static/stagecomposition/";

//---------------------------------------------
// variable
//---------------------------------------------
	/// <summary>
	/// 管理するアセットバンドル
	/// </summary>
	[SerializeField]
	private AssetBundleLoaderLayerScript m_AssetbundleLoaderScript;

	/// <summary>
	/// システムアトラス.
	/// </summary>
	private GameAsset m_SystemAtlasAsset;

	/// <summary>
	/// システムスプライト.
	/// </summary>
	private Sprite[] m_SystemAtlasSprites;

	/// <summary>
	/// フォントアトラスのテクスチャ.
	/// </summary>
	private Sprite[] m_FontTexture;

	/// <summary>
	/// 言語領域
	/// </summary>
	private string m_Language;

	/// <summary>
	/// 初期化中のハンドリングに使用
	/// </summary>
	private bool m_FBInitComp;

	/// <summary>
	/// 共通ダイアログInstantiate
	/// </summary>
	private GameObject m_CommonDialog;

	/// <summary>
	/// ブロックAsset
	/// </summary>
	private GameAsset m_blockAsset;

	/// <summary>
	/// 共通モーダルAsset
	/// </summary>
	private GameAsset m_CommonDialogAsset;

	/// <summary>
	/// 共通モーダル用Canvas
	/// </summary>
	private GameAsset m_CommonDialogCanvas;

	/// <summary>
	/// 共通モーダル用delegate（左）
	/// </summary>
	private UnityAction m_CommonDialogActionLeft;

	/// <summary>
	/// 共通モーダル用delegate（右）
	/// </summary>
	private UnityAction m_CommonDialogActionRight;

	/// <summary>
	/// AssetLoadManager
	/// </summary>
	private AssetLoadManager loadManager;

	/// <summary>
	/// DLExecutor
	/// </summary>
	private DLExecutor m_DeepLinkExecutor;

//---------------------------------------------
// property
//---------------------------------------------
	public string GetScreenShotPath
	{
		get{ return GameData.GetSaveExternalPath() + TEMP_SCREEN_SHOT; }
	}

	/// <summary>
	/// SystemSpriteを返却.
	/// </summary>
	public Sprite[] SystemSprites
	{
		get { return m_SystemAtlasSprites; }
	}

	/// <summary>
	/// FontSpriteを返却.
	/// </summary>
	public Sprite[] FontSprites
	{
		get { return m_FontTexture; }
	}

	public string Language
	{
		get { return m_Language; }
	}

	public bool IsEnglish
	{
		get { return ( m_Language == "_e" ); }
	}

//---------------------------------------------
// mono behaviour method
//---------------------------------------------
	/// <summary>
	/// Awake
	/// </summary> 
	void Awake()
	{
		loadManager = AssetLoadManager.Instance;

		if( this != SingletonScript<UtilityManagerScript>.Instance )
		{
			// インスタンスが複数存在した場合はソフト起動中に最初に起動した以外のインスタンスを削除
			Destroy( gameObject );
			return;
		}

		DontDestroyOnLoad( gameObject );

		//----------------------------------------
		// バンドル形式で定義されているシステムアトラスからスプライトを取り出し主に展開しておく処理
		//----------------------------------------
		// システムSpriteを取得
		m_SystemAtlasAsset = loadManager.GetAsset( SystemAssets.GetSpriteInfo( SystemAssetsEnum.Sprite.System ) );
		m_SystemAtlasSprites = new Sprite[ m_SystemAtlasAsset.AllAssets.Length ];

		for( int i = 0; i < m_SystemAtlasAsset.AllAssets.Length; i++ )
		{
			// システムSpriteを代入
			m_SystemAtlasSprites[ i ] = m_SystemAtlasAsset.AllAssets[ i ] as Sprite;
		}

		// フォントSpriteを取得
		m_FontTexture = Resources.LoadAll<Sprite>( FONT_ATLAS_PATH );

		// 端末の言語領域を取得
		if( Application.systemLanguage.ToString() == "Japanese" )
		{
			m_Language = "_j";
		}
		else
		{
			m_Language = "_e";
		}
		//----------------------------------------

		// システムテキストにあるデータを各Hash値にまとめて格納しておく処理
		OtherStringDataFactory.Load();

		// SNS初期化(SNSManager)
		SNSManager.Initialize();
		UtilityPlugin.Initialize();
		StartCoroutine( "LoadStageData" );
		StartCoroutine( "LoadSaveTransferData" );

		MessagingManager.Instance.OnSetupResult += ( bool _result ) =>
		{
			if( _result == true )
			{
				MessagingManager.Instance.SetEnable(true);
			}
			else
			{
				MessagingManager.Instance.SetEnable(false);
			}
		};
		MessagingManager.Instance.SetupMessaging("YOUR_MESSAGING_APP_ID", false);

		// フレームレートの設定を60FPSに設定
		Application.targetFrameRate = 60;

		// GoogleAnalyticsV4のアプリIDを定義
		GameObject _gaObject = GameObject.Find( "GAv4" );
		GoogleAnalyticsV4 _ga = _gaObject.GetComponent<GoogleAnalyticsV4>();
		_ga.bundleIdentifier = jp.co.lanvivia.physics.buildinfo.BuildInformation.BUNDLE_IDENTIFIER;
		string _platorm = !string.IsNullOrEmpty( jp.co.lanvivia.physics.buildinfo.BuildInformation.PLATFORM_NAME ) ? ( " (" + jp.co.lanvivia.physics.buildinfo.BuildInformation.PLATFORM_NAME + ")" ) : string.Empty;
		_ga.bundleVersion = jp.co.lanvivia.physics.buildinfo.BuildInformation.APP_VERSION + _platorm;
	}

	/// <summary>
	/// Start
	/// </summary> 
	void Start()
	{
	}

	/// <summary>
	/// Update
	/// </summary> 
	private void Update()
	{
	}

	/// <summary>
	/// セーブデータ転送の注意文言を読み込んでセットしておく
	/// </summary>
	private IEnumerator LoadSaveTransferData()
	{
		string _path = string.Empty;

		#if UNITY_ANDROID && !UNITY_EDITOR
		{
			_path = "jar:file://" + Application.dataPath + "!/assets/";
		}
		#elif UNITY_IPHONE && !UNITY_EDITOR
		{
			_path = Application.dataPath + "/Raw/";
		}
		#else
		{
		}
		#endif

		string[] _paths = 
		{
			"SaveTransfer.xml"
		};

		int _length = _paths.Length;

		for( int i = 0;  i < _length; i++ )
		{
			WWW _www = new WWW( _path + _paths[ i ] );
			yield return _www;

			XmlDocument _xmlDocument = new XmlDocument();
			_xmlDocument.LoadXml( _www.text );
			SavedataTransferCaution.GetInstance().InitTransferCautionString( _xmlDocument );
		}
	}

	/// <summary>
	/// StageDataの読み込み処理開始
	/// </summary>
	private IEnumerator LoadStageData()
	{
		bool _apiExec = true;
		NetworkManagerScript.Instance.GetContextData(
			"google",
			UtilityPlugin.GetApplicationVersionName(),
			delegate()
			{
				AdInitialize();
				_apiExec = false;
			}
		);
		while( _apiExec )
		{
			yield return null;
		}
		NetworkManagerScript.Instance.HideConnectAll();

		// UserData読み込み
		GameData.LoadUserData();

		Debug.Log( "!!!!!!!!!!!! LoadStageData" );

		yield return StartCoroutine(SystemLanguageManager.InitData());

		// 管理するアセットバンドルの初期化
		m_AssetbundleLoaderScript.Initialize();
	}

	/// <summary>
	/// PurchaseManagerを初期化.
	/// </summary>
	/// <param name="_stages">StageComposition.</param>
	public void SetPurchaseManagerInitialize( StageComposition _stages )
	{
		string _skuList = string.Empty;
		string _typeList = string.Empty;

		// ステージ数分繰り返し処理
		foreach( StageComposition.Data _stage in _stages.stageList )
		{
			if( _stage.unlockCondition.purchaseItem == null )
			{
				// 参照先がない場合は処理をスキップ
				continue;
			}

			// 課金アイテムのIDを取得
			_skuList += _stage.unlockCondition.purchaseItem.sku + ",";
			// 課金アイテムの消耗タイプを取得
			_typeList += _stage.unlockCondition.purchaseItem.consumeType + ",";
		}
		
		if( string.IsNullOrEmpty( _skuList ) == false && 
			string.IsNullOrEmpty( _typeList ) == false )
		{
			// 終端の区切り文字を除去する処理（文字列）
			_skuList = _skuList.Substring( 0, _skuList.Length - 1 );
			// 終端の区切り文字を除去する処理（文字列）
			_typeList = _typeList.Substring( 0, _typeList.Length -1 );

			// 課金処理を初期化
			PurchaseManager.Init( _skuList, _typeList );
		}
	}

	/// <summary>
	/// ステージ構造のMD5チェック
	/// </summary>
	private bool CheckStageCompositionMD5( string _filename, byte[] _data, List<object> _jsonList )
	{
		if( _jsonList == null )
		{
			return false;
		}

		_filename = _filename.Replace( ".xml", string.Empty );

		foreach( var _json in _jsonList )
		{
			Dictionary<string, object> _itemData = _json as Dictionary<string, object>;
			if( (string)_itemData[ "file_name" ] != _filename )
			{
				continue;
			}

			string _md5 = GameData.GetMD5Hash( STAGE_COMPOSITION_MD5_KEY, _data );
			if( (string)_itemData[ "md5" ] == _md5 )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 広告関連を初期化.
	/// </summary>
	private void AdInitialize()
	{
	}

	/// <summary>
	/// 問題文のロード処理開始
	/// </summary>
	private IEnumerator LoadXmlQuestionText()
	{
		string _path = "QuestionText.xml";
		WWW _www = OpenFileFromStreamingAssets( _path );

		yield return _www;

		XmlDocument _xmlDocument = new XmlDocument();
		_xmlDocument.LoadXml( _www.text );
		
		XmlNodeList _entry = _xmlDocument.GetElementsByTagName( "entry" );

		int[] DIVIDE = {  60, 100, 140, 160, 220, 240, 260 };
		int[] CHECK = {  0, 60, 100, 140, 160, 220, 240 };
		int _length = CHECK.Length;

		int i = 0;
		int _divide = DIVIDE[ i ];
		int _check = CHECK[ i ];
		i++;

		foreach( XmlNode _node in _entry )
		{
			var _question = new Dictionary<string, string>();
			string _idStr = _node["id"].InnerText;
			int _id = int.Parse( _idStr );

			if( _id > _divide && i < _length )
			{
				_divide = DIVIDE[ i ];
				_check = CHECK[ i ];
				i++;
			}

			int _questionIdx = ( _check == 0 ) ? _id :  _id % _check;
			_question.Add( "ja", "." + _questionIdx + " " + CorrectStringData( _node["ja"].InnerText, _questionIdx ) );
			_question.Add( "en", "." + _questionIdx + " " + CorrectStringData( _node["en"].InnerText, _questionIdx ) );
			_question.Add( "fr", "." + _questionIdx + " " + CorrectStringData( _node["fr"].InnerText, _questionIdx ) );
			_question.Add( "it", "." + _questionIdx + " " + CorrectStringData( _node["it"].InnerText, _questionIdx ) );
			_question.Add( "de", "." + _questionIdx + " " + CorrectStringData( _node["de"].InnerText, _questionIdx ) );
			_question.Add( "es", "." + _questionIdx + " " + CorrectStringData( _node["es"].InnerText, _questionIdx ) );
			_question.Add( "pr", "." + _questionIdx + " " + CorrectStringData( _node["pr"].InnerText, _questionIdx ) );
			_question.Add( "zh", "." + _questionIdx + " " + CorrectStringData( _node["zh"].InnerText, _questionIdx ) );
			_question.Add( "tw", "." + _questionIdx + " " + CorrectStringData( _node["tw"].InnerText, _questionIdx ) );
			_question.Add( "kr", "." + _questionIdx + " " + CorrectStringData( _node["kr"].InnerText, _questionIdx ) );

			StringData.QUESTION_TEXT.Add( _id - 1, _question );
		}
	}

	/// <summary>
	/// 問題文の調整
	/// </summary>
	private string CorrectStringData( string source, int number )
	{
		string _insert = string.Empty;

		for( int i = 0; i < source.Length; i++ )
		{
			_insert = _insert + source[ i ];

			if( source[ i ] == '\n' )
			{
				_insert += "    ";
				if( number >= 10 )
				{
					_insert += "  ";
				}
			}
		}
		return _insert;
	}

	/// <summary>
	/// ローカルキャッシュからプレイヤーのデータを読み込み
	/// 	プレイデータを新規に作成した場合以外は完了後にオンでのデータ比較を行う
	/// </summary>
	public void GameDataLoad( Action _endcb )
	{
		// UserData読み込み
		GameData.Load();

		// イベント情報の取得
		NetworkManagerScript.Instance.GetEventInfo( delegate()
		{
			// お知らせ情報の取得
			NetworkManagerScript.Instance.GetInfomationList( delegate( List<object> _ret )
			{
				InfomationManagerScript.Instance.SetInfomationList( _ret );

				// 開発用クイック聞く・解く画面
				if( GameData.DEBUG_QUESTION_OPEN_NUM != 0 )
				{
					for( int i = 0; i < GameData.DEBUG_QUESTION_OPEN_NUM; i++ )
					{
						int _id = ( i / GameData.QUESTION_NUM );
						int _num = i % GameData.QUESTION_NUM;
						GameData.FlagOn( _id, _num, _id, true, true );
					}
				}
				else if( GameData.CheckFlag( 0, 0, false, false ) == false )
				{
					// 初回プレイ時、知るシーン再生
					GameData.IsTutorial = true;
					GameData.FlagOn( 0, 0, -1, false, true );
				}
				else if( GameData.CheckFlag( 0, 0, true, false ) == false )
				{
					// チュートリアルをスキップしてたら再度、チュートリアルを再生
					GameData.IsTutorial = true;
				}
				else
				{
					for( int i = 0, _num = GameData.Composition.stageList.Count; i < _num; i++ )
					{
						GameData.CheckMenuUnlock( i );
					}
					// データーの保存
					GameData.Save();
				}

				// URLスキームからDeepLink
				if( m_DeepLinkExecutor != null )
				{
					m_DeepLinkExecutor.Exec();
				}

				_endcb();

			}); // ::GetInfomationList()
		});
	}

	/// <summary>
	/// Canvasから共通モーダルを表示
	/// </summary>
	public void CreateCommonDialogCanvas( string _text, string _okText, UnityAction _okAction, int _fontSize = 26, bool _isIconActive = false )
	{
		CommonDialogScript _script = LoadCommonDialogCanvas();
		if( _script == null )
		{
			return;
		}

		_script.SetDialogParam( _text, _okText, OnDialogButtonLeft, _fontSize, _isIconActive );
		m_CommonDialogActionLeft  = _okAction;
	}

	/// <summary>
	/// Canvasから共通モーダルを表示
	/// </summary>
	public void CreateCommonDialogCanvas( string _text, string _leftText, UnityAction _leftAction, string _rightText, UnityAction _rightAction, int _fontSize = 26, bool _isIconActive = false )
	{
		CommonDialogScript _script = LoadCommonDialogCanvas();
		if( _script == null )
		{
			return;
		}

		_script.SetDialogParam( _text, _leftText, OnDialogButtonLeft, _rightText, OnDialogButtonRight, _fontSize, _isIconActive );
		m_CommonDialogActionLeft  = _leftAction;
		m_CommonDialogActionRight = _rightAction;
	}

	/// <summary>
	/// 共通モーダルの読み込み
	/// </summary>
	private CommonDialogScript LoadCommonDialogCanvas()
	{
		if( m_CommonDialogCanvas != null )
		{
			// すでに共通モーダルが読み込まれている場合はなにもしない
			return null;
		}

		// D&Dでも表示可能だったものの修正文言を共通モーダルで行なう処理
		m_CommonDialogCanvas = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.CommonDialogCanvas ) );
		m_CommonDialog = Instantiate( m_CommonDialogCanvas.Asset as GameObject ) as GameObject;
		return m_CommonDialog.GetComponent<CommonDialogScript>();
	}

	/// <summary>
	/// モーダル左ボタン
	/// </summary>
	private void OnDialogButtonLeft()
	{
		if( m_CommonDialogActionLeft != null )
		{
			m_CommonDialogActionLeft();
		}
		DeleteCommonDialogCanvas();
	}

	/// <summary>
	/// モーダル右ボタン
	/// </summary>
	private void OnDialogButtonRight()
	{
		if( m_CommonDialogActionRight != null )
		{
			m_CommonDialogActionRight();
		}
		DeleteCommonDialogCanvas();
	}

	/// <summary>
	/// Canvasの共通モーダルを破棄
	/// </summary>
	private void DeleteCommonDialogCanvas()
	{
		// 共通モーダルを破棄
		if( m_CommonDialog != null )
		{
			Destroy( m_CommonDialog );
			m_CommonDialog = null;
		}
		m_CommonDialogCanvas = loadManager.ReleaseAssetRef( m_CommonDialogCanvas );
	}

	/// <summary>
	/// iPhone4/4Sと５/５Cと6/6Plusと5/5Sを見分ける	限界まで端末を縮すことをしなかつた場合は当てはまらないかも...だがiPhone4,4S,5,5C,5s,6,6Plusでしか検証していないので有事以外検証は不要
	/// </summary>
	public bool IsiPhone5()
	{
		// 縦横比を求める
		float _ratio = (float)Screen.height / (float)Screen.width;

		// 比率が0.5625以下ならiPhone5と判定する
		if( ( _ratio - 0.5625f ) <= float.Epsilon )
		{
			// iPhone5
			return true;
		}

		return false;
	}

	/// <summary>
	/// スクリーンショット取得
	/// </summary>
	public void CaptureScreenshot()
	{
		// サーバー通信用の一時画像
		string _path = TEMP_SCREEN_SHOT.Replace( "/", string.Empty );
		Application.CaptureScreenshot( _path );
	}

	/// <summary>
	/// スクリーンショット削除
	/// </summary>
	public void DeleteCaptureScreenshot()
	{
		// プラットホーム独自のファイルパスを取得
		string _nativePath = string.Empty;
		_nativePath = GameData.GetSaveExternalPath();

		// サーバー通信用の一時画像を保存しているパスを取得
		// 一時的なパス取得
		string _path = _nativePath + TEMP_SCREEN_SHOT;

		// 一時的な画像を消去する
		try
		{
			Debug.Log( " *** Delete Screen Shot" );
			if( File.Exists( _path ) == true )
			{
				Debug.Log( " *** Delete Screen Shot Exists" );
				File.Delete( _path );
			}
		}
		catch( Exception _exception )
		{
			Debug.Log( " *** File Delete Exception : " + _exception );
		}
	}

	/// <summary>
	/// ワールド座標をUI用の座標にして返す
	/// </summary>
	public Vector3 WorldToUnityScreen( Vector3 _pos )
	{
		Vector3 _ret = Vector3.zero;
		return _ret;
	}

	/// <summary>
	/// 数字文字用オブジェクトを作成して返す
	/// </summary>
	public Transform CreateNumberObject( string _str, Vector3 _pos )
	{
		var _root = new GameObject( "NumberRoot" );
		var _trans = _root.transform;

		// Unity のフォントを使ってオブジェトを作成

		string _convertStr = _str.ToLower();
		int _count = _convertStr.Length;
		for( int i = 0; i < _count; i++ )
		{
			// 文字単体の親オブジェ
			var _charaObj = new GameObject( "NumberChild" );
			var _charaTrans = _charaObj.transform;
			_charaTrans.localPosition = _pos;

			// ファイル名検索用
			var _path = FONT_SPRITE_PATH.Replace( "{id}", _convertStr[ i ] + string.Empty );

			var _sprite = System.Array.Find<Sprite>( m_FontTexture, _sp => _sp.name.Equals( _path ) );
			if( _sprite == null )
			{
				Destroy( _root );
				return null;
			}

			// Spriteコンポーネントを追加してスプライトを設定
			var _sr = _charaTrans.gameObject.AddComponent<SpriteRenderer>();
			_sr.sprite = _sprite;

			// 文字ごとに横にずらして表現する
			var _pos2 = _charaTrans.position;
			_pos2.x += 0.6f * i;
			_charaTrans.position = _pos2;

			// 親オブジェクトにつける
			_charaTrans.parent = _trans;
		}

		return _trans;
	}

	/// <summary>
	/// 黒い四角のスプライトを作ってTransformを返す
	/// </summary>
	public Transform CreateBlackBG( int _order = 50, float _alpha = 0.9f )
	{
		var _obj = new GameObject( "BG" );
		var _transform = _obj.transform;
		SpriteRenderer _renderer = _obj.AddComponent<SpriteRenderer>();

		if ( m_blockAsset == null )
		{
			m_blockAsset = loadManager.GetAsset( SystemAssets.GetSpriteInfo( SystemAssetsEnum.Sprite.Block ) );
		}
		// ブロックスプライト生成
		_renderer.sprite = m_blockAsset.Asset as Sprite;
		_renderer.color = new Color( 1, 1, 1, _alpha );
		_renderer.sortingOrder = _order;

		// スプライトは1x1サイズなので、スクリーンサイズまで拡張
		var _scale = new Vector3( (float)Screen.width, (float)Screen.height, 1.0f );
		_transform.localScale = _scale;

		return _transform;
	}

	/// <summary>
	/// 2バイト文字チェックして返す
	/// </summary>
	public bool Check2byteString( string _check )
	{
		int _count = System.Text.Encoding.GetEncoding( "shift_jis" ).GetByteCount( _check );
		return ( _check.Length == ( _count / 2 ) );
	}

	/// <summary>
	/// UnixTime取得
	/// </summary>
	public long GetUnixTime( DateTime _target )
	{
		var _date = new DateTime( 1970, 1, 1, 0, 0, 0, 0 );
		_target   = _target.ToUniversalTime();
		return (long)(_target - _date).TotalSeconds;
	}

	/// <summary>
	/// 共通ダイアログ表示
	/// </summary>
	private void CreateCommonDialog( string _text, float _ofsX, string _yes, string _no, Action _yesFunc, Action _noFunc,
												string _layer, int _statusCode )
	{
		m_CommonDialogAsset = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.CommonDialog ) );
		m_CommonDialog = Instantiate( m_CommonDialogAsset.Asset as GameObject ) as GameObject;
		var _bg = CreateBlackBG();
		_bg.parent = m_CommonDialog.transform;

		// ステータスコードエラーの場合
		if( _statusCode != -1 )
		{
			// statusもエラーだった時のみ表示
			var _hasError = NetworkManagerScript.hasError( _statusCode );
			if( _hasError )
			{
				_text += "\n [" + _statusCode + "]";
			}
		}

		var _dialog = m_CommonDialog.GetComponent<DialogScript>();

		// OKダイアログ
		if( ( string.IsNullOrEmpty( _no ) == true ) || ( _noFunc == null ) ) // Noがnullなら２択じゃない
		{
			_dialog.SetDialog( _text, _ofsX, _yes, _yesFunc, _layer );
		}
		// YesNoダイアログ
		else // ２択
		{
			_dialog.SetDialog( _text, _ofsX, _yes, _no, _yesFunc, _noFunc, _layer );
		}
	}

	/// <summary>
	/// 共通ダイアログ表示 初期処理yes/no
	/// </summary>
	public void ShowCommonDialog( string _text, float _ofsX, string _yes, string _no, Action _yesFunc, Action _noFunc,
												string _layer, int _statusCode = -1 )
	{
		if( m_CommonDialog != null )
		{
			return;
		}

		CreateCommonDialog( _text, _ofsX, _yes, _no, _yesFunc, _noFunc, _layer, _statusCode );
	}

	/// <summary>
	/// 共通ダイアログ表示 初期処理Okだけ
	/// </summary>
	public void ShowCommonDialog( string _text, float _ofsX, string _ok, Action _okFunc, string _layer,
												int _statusCode = -1 )
	{
		if( m_CommonDialog != null )
		{
			return;
		}

		CreateCommonDialog( _text, _ofsX, _ok, string.Empty, _okFunc, null, _layer, _statusCode );
	}

	/// <summary>
	/// 共通ダイアログ消す
	/// </summary>
	public void HideCommonDialog()
	{
		if( m_CommonDialog == null )
		{
			return;
		}

		m_CommonDialogAsset = loadManager.ReleaseAssetRef( m_CommonDialogAsset );
		Destroy( m_CommonDialog );
		m_CommonDialog = null;
	}

	/// <summary>
	/// ファイルのオープン by ストリーム
	/// </summary>
	public WWW OpenFileFromStreamingAssets( string path )
	{
		string _path = string.Empty;

		#if UNITY_ANDROID && !UNITY_EDITOR
		{
			_path = "jar:file://" + Application.dataPath + "!/assets/";
		}
		#elif UNITY_IPHONE && !UNITY_EDITOR
		{
			_path = Application.dataPath + "/Raw/";
		}
		#else
		{
		}
		#endif

		_path = _path + path;
		return new WWW( _path );
	}

	/// <summary>
	/// ファイルのオープン by Network
	/// </summary>
	public WWW OpenFileFromNetworkAssets( string path )
	{
		// 拡張子を除去
		path = path.Replace( ".xml", string.Empty );

		// stagecompositionは端末判定必要なし
		string _fullPath = STAGE_COMPOSITION_ROOT + GameData.StageCompositionPath + "/" + path;

		WWW _www = new WWW( _fullPath );
		return _www;
	}

	/// <summary>
	/// Call When App Pause State Action
	/// </summary>
	/// <param name="_pause">If set to <c>true</c> _pause.</param>
	private void OnApplicationPause( bool _pause )
	{
		if( _pause == true )
		{
			GameData.Flush();
		}
	}

	/// <summary>
	/// URLスキームを利用した起動時に A,B,C,D,E が渡されるので、そこから必要な情報を抜粋してDeepLinkを実行する
	/// A	：不問
	/// B	：不問
	/// C	：DeepLinkのディスパッチコマンドを格納
	/// D	：パラメータ
	/// E	：eventId
	/// </summary>
	/// <param name="_param">実行時の起動パラメータ</param>
	private void TriggerURLScheme( string _param )
	{
		Debug.Log( "*** TriggerURLScheme : " + _param );

		string[] _split = _param.Split( ',' );
		var _info = new DeepLinkFactory.Info();
		_info.Action  = _split[ 2 ];
		_info.Param   = _split[ 3 ];
		_info.EventId = _split[ 4 ];

		m_DeepLinkExecutor = DeepLinkFactory.create( _info );
		m_DeepLinkExecutor.Exec();
	}

	/// <summary>
	/// 範囲内の数値を1周する数値を返却
	/// ラップアラウンド(wrap around)
	/// num	: num
	/// _min	: 指定範囲 最小
	/// _max     : 指定範囲 最大
	/// </summary>
	public static int WrapAround( int _num, int _min, int _max )
	{
		int _retNum = 0;
		if( _num >= 0 )
		{
			int _buffer = ( _num - _min ) % ( _max - _min );

			// pmin-pmax 外なら、補正
			_retNum = ( _num < 0 ) ? ( _buffer + _max ) : ( _buffer + _min );

		} else // pnum < 0 の場合
		{
			int _buffer = _num % _max;
			_retNum = ( _buffer == 0 ) ? 0 : _max + _buffer;
		}

		return _retNum;
	}

	/// <summary>
	/// 任意の時間で待機して関数を呼ぶ。同じ処理が複数行われないようにするために
	/// </summary>
	public void WaitFunctionCall( Action _call, WaitForSeconds _sec = null, bool _isNetwork = false, bool _isCallAfterValid = true )
	{
		// 階層は変えずに入力無効化する処理
		if( _isNetwork == true )
		{
			NetworkManagerScript.Instance.ShowConnectView();
		}
		else
		{
			InputManagerScript.Instance.ChangeInvalidMode( true );
		}

		StartCoroutine( WaitCoroutine( _call, _sec, _isNetwork, _isCallAfterValid ) );
	}

	/// <summary>
	/// 任意の時間で待機して関数を呼ぶ。同じ処理が複数行われないようにするために
	/// </summary>
	private IEnumerator WaitCoroutine( Action _call, WaitForSeconds _sec, bool _isNetwork, bool _isCallAfterValid )
	{
		yield return _sec;

		// 後で入力を有効にする場合（基本は間に処理を入れないためtrue呼び出し）
		if( _isCallAfterValid == true )
		{
			if( _isNetwork == true )
			{
				NetworkManagerScript.Instance.HideConnectView();
			}
			else
			{
				InputManagerScript.Instance.ChangeInvalidMode( false );
			}
		}

		// コール関数実行
		_call();
	}

	/// <summary>
	/// 消滅時処理
	/// </summary> 
	private void OnDestroy()
	{
		if ( m_blockAsset != null )
		{
			m_blockAsset = loadManager.ReleaseAssetRef( m_blockAsset );
		}
	}
}
