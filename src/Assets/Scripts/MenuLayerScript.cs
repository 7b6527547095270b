/*
 * Runs the stage-select menu layer. For the current stage page it builds a grid of
 * GameData.QUESTION_NUM item buttons from one of four layout prefabs and sets each button to lock,
 * clear or not-clear from GameData flags. Depending on the page's unlock condition it also shows
 * the lock mascot, the caution text, or a shop or extra-unlock window. Initialize and ChangePage
 * both call SetMenuButtonSprite, which may set m_NextFade; when it does, the caller hides the shop
 * button and starts the unlock animation, which blocks input until the fade is idle. Button
 * presses arrive through ButtonFunction, and next/back load the neighbouring page's resources in a
 * coroutine before calling ChangePage. Asset references taken from AssetLoadManager are kept in
 * fields and released in Dispose and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman;
using jp.co.lanvivia.physics.shop;
using jp.co.lanvivia.physics.collabo;
using MiniJSON;

/// <summary>
/// このクラスで使う関数・変数一覧
/// 関数名												引数										内容
/// OnDestroy()											なし
/// ButtonFunction(ButtonScript.ButtonLabel _label)		遷移する画面のenum型						ボタンタッチ時の処理
/// SetLayerLabelSprite()								なし										プルダウンラベルのスプライト変更
/// SetMenuButtonSprite()								なし										マスボタンのスプライト変更
/// UnlockKeyAnimation()								なし										マスロックアニメーション処理
/// NewQuestionAnimation()								なし										次の問題ボタンタッチ時アニメーション
/// CreateShopMenuWindow()								なし										ショップメニューウインドウ生成
/// </summary>
public class MenuLayerScript : LayerBaseScript
{
	/// <summary>
	/// Kind of layout shown, compared against m_NowLayout. The first four values line up by index
	/// with OBJ_NAME, LAYER_LABEL_SPRITE_PATH and the asset list in GetMenuItemAsset, so a new
	/// layout needs an entry in all of them.
	/// </summary>
	private enum MenuLayerType
	{
		DEFAULT = 0,
		THUMBNAIL,
		FACEBOOK,
		CLEAR_PEOPLE,
		UNKNOWN
	}

	/// <summary>
	/// Anchor for the layer label. SetLayerLabelSprite moves x left by half the chosen sprite's
	/// width, e.g. a sprite 2 units wide ends up at x 5.16.
	/// </summary>
	private Vector3 LAYER_LABEL_DEFAULT_POS	=	new Vector3(6.16f,-3.35f,0);			// ステージ番号:190

	// ステージ画像のパス
	private const string STAGE_KIND_PATH		=	"stageselect_mode_{KIND}.png";
	private const string STAGE_NUMBER_PATH		=	"stageselect_large_{NUM}.png";
	private const string MENU_PREFAB_PATH		=	"Prefab/Menu/";

	private const string STAGE_PATH				=	"Texture/menu/stage_select/";		// ※リリース⑤作業時はSystemAssets.csに記載
    private const string DEFAULT_BG_FOLDER =   "Layout1/";
	private const string OTHER_BG_FOLDER =	"Layout2/";
    private const string ADD_OTHER_BG_PATH = "_t";

	public SpriteRenderer	m_Menu;						// メニュー画像
	public GameObject		m_LockObject;				// ロックマスコット
	public SpriteRenderer	m_StageKind;				// 問題画像
	public SpriteRenderer	m_StageNumber;				// ステージ番号スプライト
	public GameObject		m_Caution;					// ステージ枠当たり判定コライダー
	public GameObject		m_NewQuestion;				// 次の問題ボタンを光らせる
	public GameObject		m_TutorialObject;			// チュートリアルオブジェクト
	public GameObject		m_NextButton;				// 次の問題ボタン
	public FadeScript		m_FadeQuestion;				// フェードを行うスクリプト
	public SpriteRenderer	m_LayerLabel;				// 表示ステージ変更を行うスプライトレンダラ
	public TextMesh			m_StageKindString;			// ステージレイヤ変更メニュー
	public GameObject		m_ShopButton;				// ショップボタン

	/// <summary>
	/// Name of the root object that parents a layout's item buttons, indexed by m_NowLayout. D
	/// comes before C here to match the asset order in GetMenuItemAsset.
	/// </summary>
	private string[] OBJ_NAME = new string[] { "ui_000039_MenuTypeA", "ui_000040_MenuTypeB", "ui_000042_MenuTypeD", "ui_000041_MenuTypeC" };
	/// <summary>
	/// Sprite names that SetLayerLabelSprite looks up in UtilityManagerScript.SystemSprites,
	/// indexed by m_NowLayout.
	/// </summary>
	private string[] LAYER_LABEL_SPRITE_PATH = new string[] { "view_picture.png", "view_thumbnail.png", "view_friend.png", "view_number_of_people_that_solved_theQ.png" };
	/// <summary>
	/// One root slot per layout. ChangeMenuLayout destroys and nulls the current root before
	/// building the next one, so at most one slot holds an object at a time.
	/// </summary>
	GameObject [] m_MenuRootObject	= new GameObject[4];
	Transform m_SelfTrans;
	/// <summary>
	/// Item scripts of the current layout; index i belongs to question number i + 1.
	/// ChangeMenuLayout disposes each one before replacing it.
	/// </summary>
	MenuItemBaseScript [] m_MenuScript = new MenuItemBaseScript[GameData.QUESTION_NUM];
	TextMesh m_CautionText;

	// アセット
	private GameAsset m_CautionTextAsset;
	private GameAsset m_GetNewSerialDialogAsset;
	private GameAsset m_ExUnlockWindowAsset;
	private GameAsset m_ShopInfoWindowAsset;

	AssetLoadManager loadManager;

	SpriteRenderer[]	m_ButtonSpriteRenderer;		// ボタン透明度予備

	/// <summary>
	/// Set by SetMenuButtonSprite when the current page is found in GameData.NewAppearPageList.
	/// Initialize and ChangePage react by starting the unlock animation, and NewQuestionAnimation
	/// clears it when it finishes.
	/// </summary>
	bool m_NextFade;							// メニューボタンスプライト無効化
	GameObject		m_MenuWindow;				// Menuウィンドウオブジェクト
	float			m_Rotate;					// マスのロッククリア時回転角度
	float			m_Speed;					// マスのロック解除時速度
	Vector3			m_Direction;				// マスのロック解除時方向
	int				m_NowLayout;				// 今表示しているレイアウト
	/// <summary>
	/// While true, ResetStageItems leaves input disabled, so a network reply arriving mid-animation
	/// cannot re-enable the buttons early.
	/// </summary>
	bool			m_IsPlayKeyAnime;			// アニメーション中かどうか
	GameObject		m_GetNewSerial;				// 新しい問題をゲットしましたダイアログ
	/// <summary>
	/// Only one item asset reference is held at a time; GetMenuItemAsset releases it before taking
	/// the next.
	/// </summary>
	GameAsset		m_MenuItemAsset;			// マスボタンingameassets用アセット

	StageselectResourceManager m_ResoureManager;

	protected override void Start()
	{
		base.Start();

		m_Rotate		= 0;
		m_Speed			= 0;
		m_Direction		= Vector3.zero;
		m_NewQuestion.SetActive( false );
		m_NowLayout		= 0;

		// Cached transform, used as the parent of the shop and extra-unlock windows.
		m_SelfTrans		= transform;
	}

	protected override void Awake()
	{
		loadManager = AssetLoadManager.Instance;

		// The caution text object is created once here. Its asset reference is released only in
		// OnDestroy, not in Dispose.
		m_CautionTextAsset = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.ItemExplainTextObject ) );
		m_CautionText       = ( Instantiate( m_CautionTextAsset.Asset as GameObject ) as GameObject ).GetComponent<TextMesh>();
		m_CautionText.GetComponent< Renderer >().sortingOrder = 10;

		// コーションのテキストを生成
		m_CautionText.transform.parent	= transform;
		m_CautionText.transform.localPosition	= new Vector3( 0.0f, -1.5f, 0.0f );
		m_CautionText.fontSize	= 30;
		m_CautionText.anchor	= TextAnchor.MiddleCenter;
		m_CautionText.text		= OtherStringDataFactory.GetText( "t10" );
		// コーションを無効化して、つかめなくする
		m_Caution.SetActive( false );

		// 文字列の長さをはかる
		float m		= 0.95f;
		float size	= m_CautionText.GetComponent<Renderer>().bounds.size.x;
		if( size >= 13 )
		{
			m	= 13 / size;
		}

		m_CautionText.transform.localScale	= new Vector3( m, m, 1.0f );

		m_ResoureManager	= StageselectResourceManager.Instance;
	}

	protected override void Update()
	{
		base.Update();
		// Polled every frame, so any nonzero GameData.NewQuestionAppear shows the glow and zero
		// hides it.
		m_NewQuestion.SetActive( GameData.NewQuestionAppear != 0 );
	}

	/// <summary>
	/// レイヤ初期化
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		string label			= GameData.CurrentStage.stage.displayedStageName;
		// Stage UIDs start at 1, while CheckFlag takes a zero-based page index. Its second
		// argument is a question index, as in the loop in SetMenuButtonSprite.
		int page				= GameData.CurrentStage.stage.stageUID - 1;

		// The first question having no flag means the page is still locked. The mascot is shown
		// only when neither a purchase item nor an external unlock condition is set.
		if( GameData.CheckFlag( page, 0 ) == false)
		{
			if( GameData.CurrentStage.unlockCondition.purchaseItem != null )
			{
                m_LockObject.SetActive( false );
			}
			else if( GameData.CurrentStage.unlockCondition.extUnlockCondition != null )
			{
                m_LockObject.SetActive( false );
			}
			else
			{
				m_LockObject.SetActive( true );
			}
		}
		else if( GameData.CheckFlag( page, 0 ) == true && m_NextFade == false )
		{
			// ステージ解放条件
			m_LockObject.SetActive( false );
			// An unlocked page closes any shop or extra-unlock window left from before. This is
			// skipped while m_NextFade is still set from an earlier pass.
			DeleteShopMenuWindow();
		}

		// メニュー画面なので、ドローマネージャに寄り弾みなしと教えてあげる
		SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode	= false;

		// ボタンチェックに変更
		SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer( "Button" );

		// noticeのステージオブジェクトが生成されていないなら、オブジェクト生成
		if( m_MenuRootObject[ m_NowLayout ]	== null )
		{
			// The current layout is built only once. Each item receives i + 1 as its question
			// number and the layout root as its parent.
			GameAsset asset	= GetMenuItemAsset( m_NowLayout );
			m_MenuRootObject[ m_NowLayout ]	= new GameObject( OBJ_NAME[ m_NowLayout ] );
			for( int i = 0, length = GameData.QUESTION_NUM; i < length; i ++ )
			{
				GameObject obj	= Instantiate( asset.Asset as GameObject ) as GameObject;
				m_MenuScript[ i ]	= (MenuItemBaseScript) obj.GetComponent( "MenuItemBaseScript" );
				m_MenuScript[ i ].Initialize( MenuItemBaseScript.ItemState.NOT_CLEAR, i + 1, m_MenuRootObject[ m_NowLayout ].transform );
			}
			m_MenuRootObject[ m_NowLayout ].transform.parent = transform;
		}

		// 問題更新判別初期化
		m_NextFade			= false;
		m_IsPlayKeyAnime	= false;
		
		// 前面ボタンオフ
		m_NextButton.SetActive( false );
		
		// ラベルスプライト変更
		SetLayerLabelSprite();
		
		// メニュースプライト、次ボタンスプライト変更
		SetMenuButtonSprite();

		// 解放できる
		if( m_NextFade )
		{
			// ショップボタン非表示
			m_ShopButton.SetActive( false );
			// 新解放枠表示
			InitializeNewQuestionAnimation();
		}

        //フレンド状態を取得
        if (GameData.CurrentStage.hasEventPage)
        {
            // The event request runs once per raised EventUpdateFlag. The flag is cleared before
            // the request is sent.
            if (GameData.EventUpdateFlag)
            {
                // 確認済みにする
                GameData.EventUpdateFlag = false;

                // イベントデータ取得
                string pageUID = GameData.CurrentStage.stage.stageUID.ToString();
                CollaboBase c = SingletonScript<CollaboManagerScript>.Instance.GetEventInstance(pageUID);
                if (c != null && c.State == CollaboBase.EventState.OPEN)
                {
                    // The returned JSON goes to GetNewSerialDialogCreate, which stops on an empty
                    // response.
                    SingletonScript<NetworkManagerScript>.Instance.GetEventStageInfo(c.CollaboPageClearIds(), c.EventId, (_json) => 
                    {
                        GetNewSerialDialogCreate(_json);
                    });
                }
            }
            
        }
        else if (m_NowLayout == ( int )MenuLayerType.FACEBOOK)
        {
            SingletonScript<NetworkManagerScript>.Instance.GetFriendClearInfo(GameData.FBFriendList, () =>
            {
                SetMenuButtonSprite();
            });
        }
        // チュートリアル表示変更
        if (page == 0)
        {
            m_TutorialObject.SetActive(GameData.IsTutorial);
        }
        else
        {
            m_TutorialObject.SetActive(false);
        }

        // BGM再生
        PlayMenuBGM();
    }

    /// <summary>
    /// Shows a dialog with the "issu_serialcode_message" text. It returns without a dialog when the
    /// JSON is empty or the message is empty.
    /// </summary>
    private void GetNewSerialDialogCreate(string _json)
    {
        // 情報が取得できなかった
        if (string.IsNullOrEmpty(_json))
        {
            return;
        }
        
        Dictionary <string, object> jsonObj = Json.Deserialize(_json) as Dictionary <string, object>;
        string str = (string)jsonObj["issu_serialcode_message"];
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        
        m_GetNewSerialDialogAsset = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.GetNewSerialDialog ) );
        m_GetNewSerial = Instantiate( m_GetNewSerialDialogAsset.Asset as GameObject ) as GameObject;
        Transform trans = m_GetNewSerial.transform.FindChild("Text");
        TextMesh tm = trans.gameObject.GetComponent<TextMesh>();
        tm.text = str;
        tm.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
        Vector3 pos = trans.localPosition;
        // Moves the text left by half its rendered width, e.g. text 4 units wide is placed at x
        // -2.
        pos.x = -(tm.GetComponent<Renderer>().bounds.size.x/2);
        trans.localPosition = pos;
        
        trans = m_GetNewSerial.transform.FindChild("Close");
        ButtonScript bs = trans.gameObject.GetComponent<ButtonScript>();
        bs.Callback = delegate()
        {
            GetNewSerialDialogClose();
        };

        // Input now checks only the "DialogButton" layer; GetNewSerialDialogClose switches it back
        // to "Button".
        SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer( "DialogButton" );
    }
    
    private void GetNewSerialDialogClose()
    {
        Destroy(m_GetNewSerial);
        m_GetNewSerial = null;
        SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer( "Button" );
    }
	
	/// <summary>
	/// メニューボタンスプライトを変える
	/// </summary>
	private void SetMenuButtonSprite()
	{
		string label		= GameData.CurrentStage.stage.displayedStageName;
		int page			= GameData.CurrentStage.stage.stageUID - 1;

		//ステージスプライト切り替え
		m_NextButton.SetActive( true );

		// check and lockCnt are captured by ResetStageItems and grow on every run of it. The
		// caution decision below uses the counts from the immediate run.
		bool check	= false;
		int length	= GameData.QUESTION_NUM;
		int lockCnt	= 0;

		// For each question: no flag gives LOCK, a flag plus the cleared flag (third argument
		// true) gives CLEAR, and a flag alone gives NOT_CLEAR.
		Action ResetStageItems	= delegate()
		{
			for( int i = 0; i < length; i ++ )
			{
				if( GameData.CheckFlag( page, i ) )
				{
					if( GameData.CheckFlag( page, i, true ) )
					{
						m_MenuScript[ i ].SetButtonState( MenuItemBaseScript.ItemState.CLEAR, label );
					}
					else
					{
						m_MenuScript[ i ].SetButtonState( MenuItemBaseScript.ItemState.NOT_CLEAR, label );
					}
				}
				else
				{
					m_MenuScript[ i ].SetButtonState( MenuItemBaseScript.ItemState.LOCK, label );
					lockCnt		++;
					check	= true;
				}
			}
			
			// NGUI操作許可
			if( m_IsPlayKeyAnime == false )
			{
				SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
			}
		};

		// Zero-based UID of the page's first question, passed to GetStageSummary as the starting
		// id.
		int questionId	= ( int )GameData.CurrentStage.stage.questions[ 0 ].questionUID - 1;
		// In the solved-count layout on an unlocked page, input is disabled and the summary
		// request calls ResetStageItems again when it completes, which re-enables input. The first
		// call fills the grid in the meantime.
		if( ( ( MenuLayerType )m_NowLayout ) == MenuLayerType.CLEAR_PEOPLE )
		{
			ResetStageItems();
			if( GameData.CheckFlag( page, 0 ) )
			{
				SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( true );
				SingletonScript<NetworkManagerScript>.Instance.GetStageSummary( questionId, length, ResetStageItems );
			}
		}
		else
		{
			ResetStageItems();
		}

		// 問題文名スタート

        // 文字列を中央に揃える
		Vector3 stageKindPos	= new Vector3( 2.78f, 0.35f, 0 );
        m_StageKindString.transform.localPosition = stageKindPos;
        m_StageKindString.transform.localScale = Vector3.one;
        m_StageKindString.text = label;

        float scale;
        // Labels containing "COLLABO" are drawn at 0.6 scale, with y scaled the same way, e.g. y
        // 0.35 becomes 0.21.
        if (m_StageKindString.text.IndexOf("COLLABO") > -1)
        {
            scale = 0.6f;
            m_StageKindString.transform.localPosition = new Vector3(stageKindPos.x, stageKindPos.y * scale, stageKindPos.z);
            m_StageKindString.transform.localScale = new Vector3(scale, scale);
        }
		
		// ロックが存在しているなら、文字表示
		WindowObjectScript script;
		// The caution text appears only when some question is locked and no more than
		// HALF_QUESTION_NUM are locked. It is then hidden if the question at index
		// HALF_QUESTION_NUM is flagged. On event pages "t13" is shown only when the event state is
		// HIDE; otherwise "t10" is shown.
		if( check && lockCnt <= GameData.HALF_QUESTION_NUM )
		{
            // 第1Pは表示しない
            if (GameData.CheckFlag(page, GameData.HALF_QUESTION_NUM))
            {
                m_CautionText.GetComponent<Renderer>().enabled = false;
            }
            else if(GameData.CurrentStage.hasEventPage == true)
            {
                if (SingletonScript< CollaboManagerScript >.Instance.IsEventState((page + 1).ToString()) == CollaboBase.EventState.HIDE)
                {
                    m_CautionText.GetComponent<Renderer>().enabled = true;
                    m_CautionText.text = OtherStringDataFactory.GetText("t13");
                }
                else
                {
                    m_CautionText.GetComponent<Renderer>().enabled = false;
                }
            }
            else
            {
                m_CautionText.GetComponent< Renderer >().enabled = true;
                m_CautionText.text	= OtherStringDataFactory.GetText( "t10" );
            }
		}
		else
		{
			script	= m_CautionText.GetComponent<WindowObjectScript>();
			m_CautionText.GetComponent< Renderer >().enabled = false;
		}

		// 次の問題ボタンフェード
		Animator anim	= m_NextButton.GetComponent<Animator>();
		
		// 新しい問題が追加されているなら
		if( GameData.NewAppearPageList.Count > 0 )
		{
			anim.SetBool( "isAppear", true );
			
			// ループさせながら差し替える
			for( int i = 0; i < GameData.NewAppearPageList.Count; i ++ )
			{
				if( GameData.NewAppearPageList[ i ] == page )
				{
					m_NextFade	= true;
					GameData.NewAppearPageList.RemoveAt( i );
				}
			}
		}

		// 新しくステージが解放される
		if( GameData.NewQuestionAppear == 1 )
		{
			// フェードクエスチョン
			m_FadeQuestion.View( false );
		}

		// チュートリアルレイヤがあるのでフラグを解除する
		if( page == 0 )
		{
			m_TutorialObject.SetActive( GameData.IsTutorial );
		}
		else
		{
			m_TutorialObject.SetActive( false );
		}

		SetBGSprite();
	}

    private void SetBGSprite()
    {
    }

	/// <summary>
	/// NGUIボタンコールバック
	/// ステージレイアウトの再読み込み、初期化
	/// </summary>
	private void ChangePage()
	{
		// BGM再生
		PlayMenuBGM();

		// ステージ解放条件
		bool purchaseItem = GameData.CurrentStage.unlockCondition.purchaseItem != null;
		bool extItem = GameData.CurrentStage.unlockCondition.extUnlockCondition != null;
		string label    = GameData.CurrentStage.stage.displayedStageName;
		int page		= GameData.CurrentStage.stage.stageUID - 1;

		// ウィンドウを削除する
		DeleteShopMenuWindow();

		if( GameData.CheckFlag( page, 0 ) == false)
		{
			if( purchaseItem )
			{
				// ロックリストのスプライトの一部を削除する
				if( !CreateShopMenuWindow( purchaseItem.ToString() ) )
				{
					//解錠条件クエスチョンタッチ時の遷移が無い問題
					m_LockObject.transform.position	= Vector3.back;
					m_LockObject.SetActive( true );
				}
				else
				{
					m_LockObject.SetActive( false );
				}
			}
			else if( extItem )
			{
				if( !CreateExUnlockMenuWindow( label ) )
				{
					//解錠条件クエスチョンタッチ時の遷移が無い問題
					// ロックリストのスプライトの一部を削除する
					m_LockObject.transform.position	= Vector3.back;
					m_LockObject.SetActive( true );
				}
				else
				{
					m_LockObject.SetActive( false );
				}
			}
			else
			{
				// With no unlock condition the mascot is shown at Vector3.back and the shop button
				// is hidden.
				m_LockObject.transform.position	= Vector3.back;
				m_ShopButton.SetActive( false );
				m_LockObject.SetActive( true );
			}
		}
		else
		{
			// ステージ解放条件
			m_LockObject.SetActive( false );
		}

		// ステージ変更に伴うスプライトの変更
		SetMenuButtonSprite();

		// 解放できる
		if( m_NextFade )
		{
			// ショップボタン非表示
			m_ShopButton.SetActive( false );
			// 新解放枠表示
			InitializeNewQuestionAnimation();
		}
	}

	private void PlayMenuBGM()
	{
		int stageId		= GameData.CurrentStage.stage.stageUID - 1;
		// A locked page keeps whatever BGM is already playing; otherwise the current resource's
		// menuBgm is played.
		if( GameData.CheckFlag( stageId, 0 ) == false)
		{
			return;
		}

		SingletonScript<SoundManagerScript>.Instance.BGMPlay( m_ResoureManager.currentResource.menuBgm.Asset as AudioClip );
	}

	/// <summary>
	/// ExUnlockメニューウィンドウを生成
	/// 戻り値
	/// 					bool						生成できたらcreate = true, できなかったらfalse
	/// </summary>
	private bool CreateExUnlockMenuWindow( string _label )
	{
		m_ExUnlockWindowAsset = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.ExUnlockWindow ) );
		m_MenuWindow = Instantiate( m_ExUnlockWindowAsset.Asset as GameObject ) as GameObject;
		m_MenuWindow.transform.parent	= m_SelfTrans;

		ExUnlockInfoScript script	= m_MenuWindow.GetComponent<ExUnlockInfoScript>();
		script.CreateExUnlockMenuWindow( GameData.CurrentStage.unlockCondition.extUnlockCondition );

		return true;
	}

	/// <summary>
	/// ショップメニューウィンドウを生成
	/// 戻り値
	/// 					bool						生成できたらcreate = true, できなかったらfalse
	/// </summary>
	private bool CreateShopMenuWindow( string _label )
	{
		m_ShopInfoWindowAsset = loadManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.ShopInfoWindow ) );
		m_MenuWindow	= Instantiate( m_ShopInfoWindowAsset.Asset as GameObject ) as GameObject;
		m_MenuWindow.transform.parent	= m_SelfTrans;

		ShopInfoScript script	= m_MenuWindow.GetComponent<ShopInfoScript>();
		script.CreateShopMenuWindow( GameData.CurrentStage.unlockCondition.purchaseItem, OnBuyButton );

		return true;
	}

	/// <summary>
	/// ショップウィンドウoverride
	/// </summary>
	private void DeleteShopMenuWindow()
	{
		if( m_MenuWindow != null )
		{
			Destroy( m_MenuWindow );
			m_MenuWindow	= null;
		}
	}

	/// <summary>
	/// 購入ボタンタッチしたとき
	/// </summary>
	private void OnBuyButton()
	{
		// Input stays blocked until one of the OnPurchase handlers below re-enables it.
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( true );
		PurchaseManager.PurchaseRequest( GameData.CurrentStage.unlockCondition.purchaseItem.sku, gameObject.name );
	}
	
	private void OnFreeButton()
	{
		string label = GameData.CurrentStage.stage.displayedStageName;
		// Spaces are removed so the label can match an enum name. SPECIAL1 opens INVITE, SECRET1
		// opens BALANCE, and any other label does nothing.
		label	= label.Replace( " ", string.Empty );

		if( label == GameData.QuestionKind.SPECIAL1.ToString() )
		{
			// ショップに遷移
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.INVITE );
		}
		else if( label == GameData.QuestionKind.SECRET1.ToString() )
		{
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.BALANCE );
		}
	}

	/// <summary>
	/// 購入成功、対応するアイテムの付与
	/// </summary>
	/// <param name="_sku">購入アイテム名</param>
	private void OnPurchaseFinished( string _sku )
	{
		Debug.Log( "Unity **_sku: " + _sku);

		Debug.Log( "Unity **OnPurchaseFinished**" );

		//ネット通信無いのでinvalidモード解除
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );

		// 購入対象個数を取得
		// 購入処理
		ExecutorFactory.create( _sku ).Exec();

		// 有料なページ処理後、
		// 初期化
		Initialize();
	}

	/// <summary>
	/// 購入失敗
	/// </summary>
	private void OnPurchaseFailed()
	{
			Debug.Log( "Unity **OnPurchaseFailed**" );
		//ネット通信無いのでinvalidモード解除
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
	}

	/// <summary>
	/// 購入復元成功
	/// </summary>
	private void OnPurchaseRestored( string _skus )
	{
			Debug.Log( "Unity **OnPurchaseRestored**" );
		//ネット通信無いのでinvalidモード解除
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
	}

	/// <summary>
	/// 購入復元失敗
	/// </summary>
	private void OnPurchaseRestoreFailed()
	{
			Debug.Log( "Unity **OnPurchaseRestoreFailed**" );
		//ネット通信無いのでinvalidモード解除
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
	}

	/// <summary>
	/// ステージ開始処理
	/// </summary>
	private void ButtonTouchAction( ButtonScript.ButtonLabel _label )
	{
		// 名称取得
		String name	= _label.ToString();

		// メニューを取り除く
		name	= name.Replace( "MENU_", string.Empty );

		// 文字列を行に変換する
		int page	= int.Parse( name ) - 1;

		m_MenuScript[ page ].TouchAction();
	}

	/// <summary>
	/// リソースが存在していないと表示できないボタンの時のボタン処理遅延。
	/// </summary>
	/// <param name="loadCoroutine">Load coroutine.</param>
	private IEnumerator LoadNextStageAssets( IEnumerator loadCoroutine)
	{
		//ネット通信ないのでinvalidモード
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( true );

		yield return StartCoroutine( loadCoroutine );

		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );

		ChangePage();
	}
    
	/// <summary>
	/// ボタンごとにタグ（ボタン名）に応じた処理を実行する
	/// </summary>
	/// <param name="_label">ステージレイヤでのボタン名</param>
	public void ButtonFunction( ButtonScript.ButtonLabel _label )
	{
		// ステージ選択以下だったら、ステージ選択でセルフ処理するのでreturn
		if( ( int )_label >= 100 )
		{
			return;
		}

		// どのボタンを『タッチしたか』ではなく
		// どのボタンを『押されたら離されたか』を判定する
		switch( _label )
		{
		case ButtonScript.ButtonLabel.MENU_NEXT:
			// The play index moves to the neighbouring page first. That page's resources are then
			// loaded and ChangePage runs.
			GameData.PlayStageIndex	= StageCompositionManager.Instance.GetNextPageIndex( GameData.PlayStageIndex, true );
			StartCoroutine( LoadNextStageAssets( m_ResoureManager.LoadNextNode( true ) ) );
			break;

		case ButtonScript.ButtonLabel.MENU_BACK:
			GameData.PlayStageIndex	= StageCompositionManager.Instance.GetNextPageIndex( GameData.PlayStageIndex, false );
			StartCoroutine( LoadNextStageAssets( m_ResoureManager.LoadNextNode( false ) ) );
			break;

		case ButtonScript.ButtonLabel.MENU_MENU:
			// セッティングに移動
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.OPTION );
			break;

		case ButtonScript.ButtonLabel.MENU_ITEM:
			break;

		case ButtonScript.ButtonLabel.MENU_TO_TITLE:
			// タイトルに遷移
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.TITLE );
			break;

		case ButtonScript.ButtonLabel.MENU_UNLOCK_KEY:
			// カギアニメーション開始
			StopCoroutine( "UnlockKeyAnimation" );
			StartCoroutine( "UnlockKeyAnimation" );
			break;

		case ButtonScript.ButtonLabel.MENU_SHOP_BUTTON:
			// ショップレイヤに移動
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.ITEM );
			break;

		default:
			// Every label not listed above is treated as an item button.
			ButtonTouchAction( _label );
			break;
		}
	}

	/// <summary>
	/// ロックマスコット開錠モーション
	/// </summary>
	private IEnumerator UnlockKeyAnimation()
	{
		// 錠モーションをループ
		GameObject _obj	= m_LockObject.transform.FindChild( "Lock" ).gameObject;
		Animator _animator	= _obj.GetComponent<Animator>();

		// アニメーション開始
		_animator.SetBool( "Change", true );

		// アニメーション終了待ち
		while( true )
		{
			// 現在のアニメーションステートを取得
			AnimatorStateInfo _asi	= _animator.GetCurrentAnimatorStateInfo( 0 );

			if( _asi.IsName( "move" ) )
			{
				_animator.SetBool( "Change", false );

				yield break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// メニューのレイアウトを切り替える
	/// </summary>
	/// <param name="_idx"></param>
	public void SwitchMenuLayout( int _idx )
	{
		// Every branch forwards the same index to ChangeMenuLayout.
		if( _idx == 1 )
		{
			ChangeMenuLayout( _idx );
		}
		else if( _idx == 0 )
		{
			ChangeMenuLayout( _idx );
		}
		else
		{
			ChangeMenuLayout( _idx );
		}
	}

	/// <summary>
	/// メニューのレイアウトを変更する
	/// </summary>
	/// <param name="_idx">Index.</param>
	public void ChangeMenuLayout( int _idx )
	{
		// 今のレイアウトを破棄する
		Destroy( m_MenuRootObject[ m_NowLayout ].gameObject );
		m_MenuRootObject[ m_NowLayout ]	= null;
		
		// 更新しておく
		m_NowLayout		= _idx;
		
		// noticeのステージオブジェクトが生成されていないなら、オブジェクト生成
		if( m_MenuRootObject[ m_NowLayout ]	== null )
		{
			GameAsset asset	= GetMenuItemAsset( m_NowLayout );
			m_MenuRootObject[ m_NowLayout ]	= new GameObject( OBJ_NAME[ m_NowLayout ] );
			for( int i = 0, length = GameData.QUESTION_NUM; i < length; i ++ )
			{
				GameObject obj			= Instantiate( asset.Asset as GameObject ) as GameObject;
				// Each old item script is disposed before its slot is replaced.
				m_MenuScript[ i ].Dispose();

				m_MenuScript[ i ]		= (MenuItemBaseScript) obj.GetComponent( "MenuItemBaseScript" );
				m_MenuScript[ i ].Initialize( MenuItemBaseScript.ItemState.NOT_CLEAR, i + 1, m_MenuRootObject[ m_NowLayout ].transform );
			}
			m_MenuRootObject[ m_NowLayout ].transform.parent = transform;
		}
		else
		{
			Transform save		= m_MenuRootObject[ m_NowLayout ].transform;
			for( int i = 0, length = GameData.QUESTION_NUM; i < length; i ++ )
			{
				GameObject obj			= save.GetChild( i ).gameObject;
				m_MenuScript[ i ].Dispose();
				m_MenuScript[ i ]		= (MenuItemBaseScript) obj.GetComponent( "MenuItemBaseScript" );
			}
			m_MenuRootObject[ m_NowLayout ].gameObject.SetActive( true );
		}
		
		// ラベルスプライト変更
		SetLayerLabelSprite();
		
		// メニュースプライト、次ボタンスプライト変更
		SetMenuButtonSprite();

		if( ( ( MenuLayerType )m_NowLayout ) == MenuLayerType.FACEBOOK )
		{
			SingletonScript<NetworkManagerScript>.Instance.GetFriendClearInfo(GameData.FBFriendList, () =>
			{
				SetMenuButtonSprite();
			});
		}
		
		// メモリの解放処理
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// フェード要求
	/// </summary>
	public void FadeOutRequest()
	{
		m_FadeQuestion.FadeOutRequest( false );
	}

	/// <summary>
	/// プルダウンラベルのスプライト変更
	/// </summary>
	private void SetLayerLabelSprite()
	{
		// スプライト名検索を行う
		string path	= LAYER_LABEL_SPRITE_PATH[ m_NowLayout ];

		// 変更スプライトが見つかるまでの条件
		Sprite sprite	= Array.Find<Sprite>( SingletonScript<UtilityManagerScript>.Instance.SystemSprites, ( Sprite _sprite ) =>
		                                                                                                     {
			return _sprite.name.Equals( path );
		} );

		// テキスト変更
		m_LayerLabel.sprite		= sprite;

		Vector3 pos				= LAYER_LABEL_DEFAULT_POS;
		pos.x					= pos.x - sprite.bounds.size.x / 2.0f;

		m_LayerLabel.transform.position	= pos;
	}

	/// <summary>
	/// 解除次枠演出初期化
	/// </summary>
	private void InitializeNewQuestionAnimation()
	{
		// Each call re-shows the mascot, since NewQuestionAnimation flies it off screen and hides
		// it.
		m_LockObject.SetActive( true );		// なんか問題集の1aで表示してない時がある

		// 解除演出初期化
		m_Direction		= new Vector3( UnityEngine.Random.Range( -0.3f, 0.2f ), UnityEngine.Random.Range( 0.0f, 0.2f ), 0.0f );
		m_Speed			= UnityEngine.Random.Range( 2.0f, 5.0f );
		m_Rotate		= 0.0f;

		// ボタンスプライトの変更
		Animator anim	= m_NextButton.GetComponent<Animator>();
		// 枠のフェードが終了したら、次の問題のレイヤを手に入れる。
		if( GameData.CheckUnlockQuestion( GameData.QuestionKind.SECRET1 ) == false )
		{
			// 取った後、保存するまで天秤問題が解禁されていない用に回りくどさ
			if( GameData.NewAppearPage != 7 )
			{
				// 天秤問題設定
				// 天秤問題判定はシグナルの書き換えできないから判別
				if( UtilityPlugin.IsInstallApplication( "balancekan" ) == true )
				{
					GameData.UnlockQuestion( GameData.QuestionKind.SECRET1 );
					GameData.Save();
				}
				else
				{
					anim.SetBool( "isAppear", false );
					GameData.NewAppearPage	= -1;
					GameData.NewQuestionAppear	= 0;
					m_NewQuestion.SetActive( false );
				}
			}
			else
			{
				anim.SetBool( "isAppear", false );
				GameData.NewAppearPage	= -1;
				GameData.NewQuestionAppear	= 0;
				m_NewQuestion.SetActive( false );
			}
		}
		else
		{
			anim.SetBool( "isAppear", false );
			GameData.NewAppearPage	= -1;
			GameData.NewQuestionAppear	= 0;
			m_NewQuestion.SetActive( false );
		}
		
		m_FadeQuestion.ViewFull();
		
		// NGUIオペレート不能
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( true );
		
		// アニメーション再生中
		m_IsPlayKeyAnime	= true;
		
		// メニューボタンアニメーション開始
		StartCoroutine( "NewQuestionAnimation" );
	}

	/// <summary>
	/// 新規問題ボタンタッチ時アニメーション
	/// </summary>
	private IEnumerator NewQuestionAnimation()
	{
		// ロックマスコットを回転しながら下に飛ばす
		yield return new WaitForSeconds( 0.2f );

		while( true )
		{
			Transform _trans	= m_LockObject.transform;
			
			// 回転処理
			m_Rotate	+= m_Speed;
			if( m_Rotate >= 360.0f )
			{
				m_Rotate	= 0.0f;
			}
			
			// 移動処理
			m_Direction.y		-= 0.2f * Time.deltaTime;
			_trans.position		+= m_Direction;
			
			// 回転処理
			_trans.rotation		= Quaternion.Euler( 0.0f, 0.0f, m_Rotate );
			
			// 画面の範囲外に出た
			if( _trans.position.y <= -5.0f )
			{
				_trans.position		= Vector3.zero;
				_trans.rotation		= Quaternion.identity;
				
				m_LockObject.SetActive( false );
				m_FadeQuestion.FadeOutRequestFull();
				
				m_NextFade			= false;
				m_IsPlayKeyAnime	= false;
				
				if( GameData.NewAppearPageList.Count > 0 )
				{
					GameData.NewQuestionAppear	= 2;
					Animator _anim				= m_NextButton.GetComponent<Animator>();
					_anim.SetBool( "isAppear", true );
				}
				
				while( m_FadeQuestion.FadeState != FadeScript.State.IDLE )
				{
					yield return null;
				}
				
				//NGUIオペレート可能
				SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
				
				// アニメーション終了
				yield break;
			}
			
			yield return 0;
		}
	}

	/// <summary>
	/// マスオブジェクトのアセットを取得する
	/// 過去に生成したアセットは破棄し、新規でアセットを作成する
	/// </summary>
	/// <returns>アセット</returns>
	/// <param name="index">レイアウトのインデックス</param>
	private GameAsset GetMenuItemAsset( int index )
	{
		AssetInformation[] infos = {
			SystemAssets.GetUIInfo ( SystemAssetsEnum.UI.MenuTypeA ),
			SystemAssets.GetUIInfo ( SystemAssetsEnum.UI.MenuTypeB ),
			SystemAssets.GetUIInfo ( SystemAssetsEnum.UI.MenuTypeD ),
			SystemAssets.GetUIInfo ( SystemAssetsEnum.UI.MenuTypeC )
		};
		
		if( m_MenuItemAsset != null ){
			m_MenuItemAsset = loadManager.ReleaseAssetRef( m_MenuItemAsset );
		}
		m_MenuItemAsset = loadManager.GetAsset( infos[ index ] );
		return m_MenuItemAsset;
	}

	/// <summary>
	/// レイヤが抜きなった時の処理
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();

		if( m_GetNewSerialDialogAsset != null ){
			m_GetNewSerialDialogAsset = loadManager.ReleaseAssetRef( m_GetNewSerialDialogAsset );
		}

		if( m_ExUnlockWindowAsset != null ){
			m_ExUnlockWindowAsset = loadManager.ReleaseAssetRef( m_ExUnlockWindowAsset );
		}

		if( m_ShopInfoWindowAsset != null ){
			m_ShopInfoWindowAsset = loadManager.ReleaseAssetRef( m_ShopInfoWindowAsset );
		}
	}

	/// <summary>
	/// レイヤオブジェクトが破棄される際の処理
	/// </summary>
	void OnDestroy()
	{
		// Releases the caution text reference taken in Awake.
		if( m_CautionTextAsset != null ){
			m_CautionTextAsset = loadManager.ReleaseAssetRef( m_CautionTextAsset );
		}
	}
}
