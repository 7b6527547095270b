using UnityEngine;

/// <summary>
/// メニュー用MenuItemの基底クラス
/// </summary>
public class MenuItemBaseScript : MonoBehaviour
{
	//---------------------------------------------
	// const variable
	//---------------------------------------------
	/// <summary>
	/// plane
	/// </summary>
	protected const string BLOCK_OBJECT_PATH = "Prefab/Common/ui_000016_Block";

	/// <summary>
	/// number
	/// </summary>
	protected const string NUMBER_OBJECT_PATH = "Prefab/Common/ui_000020_NumberRoot";

	/// <summary>
	/// 押されている時の画像
	/// </summary>
	protected const string BUTTON_DOWN_IMG_PATH = "stageselect_button_on.png";

	/// <summary>
	/// 未クリア時の画像
	/// </summary>
	protected const string NOT_CLEAR_IMG_PATH = "stageselect_button_off.png";

	/// <summary>
	/// 未解放メニュー画像
	/// </summary>
	protected const string NOT_OPEN_IMG_PATH = "stageselect_button_black.png";

	//---------------------------------------------
	// variable
	//---------------------------------------------
	/// <summary>
	/// 初期化完了したかどうか
	/// </summary>
	protected bool m_Initialize;

	/// <summary>
	/// コンポーネントが存在しているオブジェクト
	/// </summary>
	protected Transform m_MenuItemRoot;

	/// <summary>
	/// 自分自信のTransform
	/// </summary>
	protected Transform m_SelfTrans;

	/// <summary>
	/// インデックス
	/// </summary>
	protected int m_ButtonIdx;

	/// <summary>
	/// ボタンが押下できる事と押下できないことを切り替える為の変数
	/// </summary>
	protected ItemState m_ButtonState;

	/// <summary>
	/// メニューのボタン配置
	/// </summary>
	protected Vector3[] MENU_ITEM_POS =
	{
		new Vector3( -5.0f, 2.34f,  0f ), // 1ページ目
		new Vector3( -2.5f, 2.34f,  0f ),
		new Vector3(  0.0f, 2.34f,  0f ),
		new Vector3(  2.5f, 2.34f,  0f ),
		new Vector3(  5.0f, 2.34f,  0f ),
		new Vector3( -5.0f, 0.78f,  0f ),// 2ページ目
		new Vector3( -2.5f, 0.78f,  0f ),
		new Vector3(  0.0f, 0.78f,  0f ),
		new Vector3(  2.5f, 0.78f,  0f ),
		new Vector3(  5.0f, 0.78f,  0f ),
		new Vector3( -5.0f, -0.79f, 0f ),// 3ページ目
		new Vector3( -2.5f, -0.79f, 0f ),
		new Vector3(  0.0f, -0.79f, 0f ),
		new Vector3(  2.5f, -0.79f, 0f ),
		new Vector3(  5.0f, -0.79f, 0f ),
		new Vector3( -5.0f, -2.34f, 0f ),// 4ページ目
		new Vector3( -2.5f, -2.34f, 0f ),
		new Vector3(  0.0f, -2.34f, 0f ),
		new Vector3(  2.5f, -2.34f, 0f ),
		new Vector3(  5.0f, -2.34f, 0f ),
	};

	/// <summary>
	/// メニューのラインオブジェクト位置調整
	/// </summary>
	protected Vector3 LINE_POS = new Vector3( 0.0f, -0.41f, 0f );

	/// <summary>
	/// メニューのラインオブジェクト横幅
	/// </summary>
	protected Vector3 LINE_SCALE = new Vector3( 65f, 0.5f, 1f );

	//---------------------------------------------
	// property
	//---------------------------------------------
	public bool Initialized
	{
		get { return m_Initialize; }
	}

	/// <summary>
	/// コンポーネントが存在しているオブジェクト
	/// </summary>
	public Transform MenuItemRoot
	{
		get { return m_MenuItemRoot; }
	}

	//---------------------------------------------
	// enum
	//---------------------------------------------
	/// <summary>
	/// ボタンの状態
	/// </summary>
	public enum ItemState
	{
		LOCK = 0,      // カギかかってるよう
		NOT_CLEAR = 1, // 未クリアの状態
		CLEAR = 2,     // クリアしてある状態
		UNKNOWN = 3,   // 特定できない
	};

	//---------------------------------------------
	// mono behaviour method
	//---------------------------------------------
	/// <summary>
	/// 目が覚めた時に呼ばれる処理
	/// </summary>
	protected virtual void Awake()
	{
		// TransformをCache
		m_SelfTrans = this.transform;
	}

	/// <summary>
	/// インスタンスが生成されて、Update() が呼ばれる前に呼ばれる処理
	/// </summary>
	protected virtual void Start()
	{
		// 初期化と同時に呼ばれる可能性があるので
		m_Initialize = false;
	}

	/// <summary>
	/// 毎フレーム呼ばれる処理
	/// </summary>
	protected virtual void Update()
	{
	}

	//---------------------------------------------
	// function method
	//---------------------------------------------
	/// <summary>
	/// コンポーネントの生成
	/// </summary>
	public virtual void Initialize( ItemState _state, int _idx, Transform _parent )
	{
		m_ButtonIdx = _idx;
		m_Initialize = true;
	}

	/// <summary>
	/// アイテムのボタンの状態を解放、未解放、クリア有りか、クリア無しかで分ける為の処理
	/// </summary>
	public virtual void SetButtonState( ItemState _state, string _pageLabel )
	{
		m_ButtonState = _state;
	}

	/// <summary>
	/// メニュー用MenuItem処理
	/// </summary>
	public virtual void TouchAction()
	{
	}

	/// <summary>
	/// コンポーネントの破棄
	/// </summary>
	public virtual void Dispose()
	{
	}

	/// <summary>
	/// アイテムの表示
	/// </summary>
	public void MenuItemShow()
	{
		m_MenuItemRoot.gameObject.SetActive( true );
	}

	/// <summary>
	/// アイテムを非表示にすることで隠す
	/// </summary>
	public void MenuItemHide()
	{
		m_MenuItemRoot.gameObject.SetActive( false );
	}
}
