/*
 * Routes single-touch input to button components found under the touch point on a selectable
 * physics layer. Update reads the first touch. On Began, ButtonDown finds the collider under the
 * point and calls the press handler that the object's tag selects. On Ended or Canceled, ButtonUp
 * sends the matching release and plays the button sound. A queue of block requests is kept. While
 * it is non-empty, Update ignores touches and the EventSystem object is deactivated unless
 * force-valid mode is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//--------------------
/** インプットマネージャスクリプト */
public class InputManagerScript : SingletonScript<InputManagerScript> {
	//--------------------
	// 定数
	//--------------------
	public const string NORMAL_LAYER = "Button";				// 標準のレイヤー
	public const string DIALOG_LAYER = "DialogButton";			// ダイアログのレイヤー
	public const string CONNECT_LAYER = "ConnectionDialogButton";	// システム通信のダイアログレイヤー
	public const string COMMON_DIALOG_LAYER = "COMMON_DIALOG_LAYER";//!<共通ダイアログのレイヤー
	public const int DIALOG_ORDER_IN_LAYER = 51;				// ダイアログの表示順(背景は-1)

	//--------------------
	// メンバ定数
	//--------------------
	// 状態
	private enum State {
		IDLE,	// 待機中
		DOWN,   // 押している最中
		UNKNOWN
	}

	//--------------------
	// メンバ変数
	//--------------------
	public GameObject		m_EventSystem;
	/// <summary>
	/// Only the count is used, as a nesting counter. Each ChangeInvalidMode(true) adds one entry
	/// and each (false) removes one. For example, two true calls then one false leave a count of 1,
	/// so input stays blocked.
	/// </summary>
	private Queue<bool>		m_IsInvalidStack;

	private Collider2D	m_DownHitObject;
	private State		m_NowState;
	private bool		m_IsToggleObject;	// トグルボタン
	private string		m_NowLayer;			// 現在チェックしているレイヤー名
	private string		m_PrevLayer;		// 直前にチェックしていたレイヤー名
	private bool		m_ForceValidMode;	// 強制的な入力の有効モード

	//--------------------
	// get/set
	//--------------------
	public bool IsInvalidMode {
		get { return m_IsInvalidStack.Count > 0; }
	}
	//--------------------
	// 基本関数
	//--------------------
	/** 初期化処理 */
	void Awake() {
		m_NowState = State.IDLE;
		m_IsToggleObject = false;
		m_NowLayer = NORMAL_LAYER;
		m_ForceValidMode = false;

		m_IsInvalidStack = new Queue<bool>();
	}
	void Start() {}
	void Update() {
		if( IsInvalidMode ) { return; }
		if( Input.touchCount <= 0 ) { return; }

		Touch _touch = Input.GetTouch( 0 );
		if( _touch.phase == TouchPhase.Began ) {
			Vector2 _touch_worldpos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

			Debug.Log( "!!!!!!!! ButtonDown" );

			ButtonDown( _touch_worldpos );
			return;
		} else if( _touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled ) {
			// A release with no recorded press only resets the state. No release handler runs and
			// no sound plays.
			if( m_NowState == State.IDLE || m_DownHitObject == null ) {
				// ボタンが一つも押されていない
				m_NowState = State.IDLE;
				return;
			}
			
			Vector2 _touch_worldpos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
			ButtonUp(_touch_worldpos );
			return;
		}
	}


	//--------------------
	// 処理
	//--------------------
	/** ボタンを押した時の処理 */
	private void ButtonDown( Vector2 _touchPos ) {
		int _layerMask = 1 << LayerMask.NameToLayer( m_NowLayer );

		m_DownHitObject = Physics2D.OverlapPoint( _touchPos, _layerMask );
		// The tag decides which component gets the press. Hits with any other tag, or no hit,
		// clear the recorded object.
		if( m_DownHitObject && m_DownHitObject.gameObject.tag == "button" ) {
			ButtonScript _buttonSc = m_DownHitObject.gameObject.GetComponent<ButtonScript>();	// ナビゲートボタンの可能性があるので先にボタンスクリプトを探す
			if(_buttonSc == null) {
				NaviButtonScript _naviButtonScript = m_DownHitObject.gameObject.GetComponent<NaviButtonScript>();
				_naviButtonScript.ButtonDown();
			} else {
				_buttonSc.ButtonDown();
			}
		} else if( m_DownHitObject && m_DownHitObject.gameObject.tag == "toggle_button" ) {
			ToggleButtonScript _toggleButtonSc = m_DownHitObject.gameObject.GetComponent<ToggleButtonScript>();
			_toggleButtonSc.ButtonDown();
			m_IsToggleObject = true;
		} else {
			m_DownHitObject = null;
		}

		// The state is set to DOWN even when nothing was hit, so isDown reports true until the
		// finger lifts.
		m_NowState = State.DOWN;
	}
	/** ボタンを離した時の処理 */
	private void ButtonUp( Vector2 _touchPos ) {
		if( m_DownHitObject != null ) {
			// The toggle flag recorded at press time picks the release path, so the release goes
			// to the same kind of component as the press.
			if( m_IsToggleObject ) {
				ToggleButtonScript _toggleButtonSc = m_DownHitObject.gameObject.GetComponent<ToggleButtonScript>();
				_toggleButtonSc.ButtonUp();
				} else {
				ButtonScript _buttonSc = m_DownHitObject.gameObject.GetComponent<ButtonScript>(); // ナビゲートボタンの可能性があるので先にボタンスクリプトを探す
				if(_buttonSc == null) {
					NaviButtonScript _naviButtonScript = m_DownHitObject.gameObject.GetComponent<NaviButtonScript>();
					_naviButtonScript.ButtonUp();
				}else {
					_buttonSc.ButtonUp( true );
				}
			}
		}
		m_DownHitObject = null;
		m_NowState = State.IDLE;
		m_IsToggleObject = false;

		// This is reached only when a press was recorded, so the sound follows each completed
		// button release.
		SingletonScript<SoundManagerScript>.Instance.SEPlay( SoundManagerScript.SE.BUTTON );
	}

	/** ボタンの状態がダウン状態だったらクリアする */
	public void ButtonStateClear() {
		// This leaves m_DownHitObject set, but because the state is IDLE, the next release takes
		// the early return and its release handler is skipped.
		m_NowState = State.IDLE;
	}

	/** 現在チェックしているレイヤー名を切り替える */
	public void ChangeCheckLayer(string _layer) {
		m_NowLayer = _layer;
	}

	/** システム通信のダイアログ用のレイヤーに切り替える */
	public void ChangeConnectionDialogLayer() {
		// Only one level is saved. A second call before ChangePrevCheckLayer stores CONNECT_LAYER
		// as the previous layer.
		m_PrevLayer = m_NowLayer;
		m_NowLayer = CONNECT_LAYER;
	}

	/** 直前のレイヤー名に切り替える */
	public void ChangePrevCheckLayer() {
		m_NowLayer = m_PrevLayer;
	}

	/** 状態クリア */
	public void Reset() {
		m_NowState = State.IDLE;
	}

	/** 押下チェック */
	public bool isDown {
		get {
			return m_NowState == State.DOWN ? true : false;
		}
	}
	
	private void SetEventSystem(bool _active) {
		if( m_EventSystem == null ) { return; }
		m_EventSystem.SetActive(_active);
	}


	/** 入力無効モード切替 */
	public void ChangeInvalidMode( bool _invalid ) {
		// The queue exists only after Awake, so earlier calls do nothing.
		if( m_IsInvalidStack == null ) { return; }
		
		if( _invalid ) {
			m_IsInvalidStack.Enqueue( _invalid );
			// While blocked, the EventSystem object stays active only if force-valid mode is on.
			SetEventSystem( m_ForceValidMode );	// 入力を受け付けない設定
		} else {
			if( m_IsInvalidStack.Count > 0 ) {
				m_IsInvalidStack.Dequeue();
			}
			// The EventSystem is re-enabled only when the last entry is removed. Extra false calls
			// on an empty queue change nothing.
			if( m_IsInvalidStack.Count <= 0 ) {
				SetEventSystem( true );			// 入力を受け付ける設定
			}
		}
		Debug.Log(" *** INVALID STACK : " + m_IsInvalidStack.Count ); 
	}
	
	/** 入力無効モードを強制的に解除する */
	public void InvalidModeForceClear() {
		// All pending block requests are dropped at once, whatever their count.
		m_IsInvalidStack.Clear();
		SetEventSystem( true );			// 入力を受け付ける設定
	}

	/** 強制的な入力有効モードの設定
	 * モード有効中は他のInvalidModeを無視した設定を可能とする。
	 */
	public void ForceInputValidMode( bool _on ) {
		m_ForceValidMode = _on;	// 強制的な入力の有効モード
		
		// Turning force mode off reapplies the queue's state. Turning it on enables the
		// EventSystem even while blocked, though Update still ignores touches.
		if( !_on ) {
			if( m_IsInvalidStack.Count <= 0) {
				SetEventSystem( true );			// 入力を受け付ける設定
			} else {
				SetEventSystem( false );		// 入力を受け付けない設定
			}
		}  else {
			SetEventSystem( true );			// 入力を受け付ける設定
		}
	}
}
