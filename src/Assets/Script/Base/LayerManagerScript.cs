/*
 * Switches the game between screen layers, each a GameObject paired with a LayerBaseScript at the
 * index of its MainLayer value. On each switch the old layer is disposed and hidden, the new one
 * shown and initialized, input reset, unused assets unloaded and GameData saved. A coroutine
 * handles returning from quest select, waiting on scrolling before initializing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** レイヤーの管理スクリプト */
public class LayerManagerScript : SingletonScript<LayerManagerScript> {
	//--------------------
	// 定数
	//--------------------
	public enum MainLayer {
		TITLE,			// タイトル
		MENU,			// メニュー
		GAME,			// ゲーム
		OPTION,			// オプション
		ITEM,			// アイテム
		INVITE,			// 招待リストボタン
		BALANCE,		// 収支
		FRIEND,			// フレンド
		INIT,			// 初期化
		ASSETBUNDLE_LOADER,	// AssetBundle Load
		COLLABO,			// コラボ選択
		STAGE_SELECT,	//!< ステージ選択レイヤー.
		QUESTION_SELECT,	//!< クエスト選択
		/// <summary>
		/// Means there is no previous layer; ChangeActiveLayer then disposes nothing.
		/// </summary>
		UNKNOWN
	}

	//--------------------
	// メンバ変数
	//--------------------
	private MainLayer m_PrevLayer;
	/// <summary>
	/// Indexed by (int)MainLayer, so the order must follow the enum, and m_LayersScript must hold
	/// the matching script at the same index.
	/// </summary>
	public GameObject[] m_Layers;
	public LayerBaseScript[] m_LayersScript;
	private MainLayer m_ActiveLayer;

	//--------------------
	// get/set
	//--------------------
	public bool IsActive {
		get { return gameObject.activeInHierarchy; }
	}
	
	public MainLayer PrevLayer {
		get { return m_PrevLayer; }
	}

	public LayerBaseScript MainLayerScript {
		get { return m_LayersScript[ (int)m_ActiveLayer ]; }
	}

	public MainLayer ActiveLayer {
		get { return m_ActiveLayer; }
	}
	
	//--------------------
	// 基本関数
	//--------------------
	/** 初期化処理 */
	void Awake() {
		// Any second manager destroys itself, so the instance kept by DontDestroyOnLoad stays the
		// only one.
		if ( this != SingletonScript<LayerManagerScript>.Instance ) {
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad( gameObject );

		m_ActiveLayer = MainLayer.TITLE;
		// m_PrevLayer still holds its default, TITLE, so TITLE is first disposed and hidden, then
		// shown and initialized.
		ChangeActiveLayer( m_ActiveLayer );
	}
	void Start() {}
	void Update() {}
	
	//--------------------
	// 処理
	//--------------------
	/** 現在のレイヤーを* _layer *にする */
	public void SetNextLayer( MainLayer _layer ) {
		m_PrevLayer = m_ActiveLayer;
		m_ActiveLayer = _layer;
		// Example: from MENU to GAME, MENU is disposed and hidden and GAME shown and initialized.
		ChangeActiveLayer( m_PrevLayer );
		SingletonScript<InputManagerScript>.Instance.ButtonStateClear();
	}

	/** 直前のレイヤーに戻る */
	public void ChangePrevLayer() {
		MainLayer temp = m_ActiveLayer;
		m_ActiveLayer = m_PrevLayer;
		m_PrevLayer = temp;
		ChangeActiveLayer( m_PrevLayer );
		SingletonScript<InputManagerScript>.Instance.ButtonStateClear();
		// Cleared so the layer just left is not kept as a return target.
		m_PrevLayer = MainLayer.UNKNOWN;
	}
	
	/** 実際に表示/非表示を切り替える */
	void ChangeActiveLayer( MainLayer _prevLayer ) {
		int _beforeIndex = (int)MainLayer.UNKNOWN;
		if( _prevLayer != MainLayer.UNKNOWN ) {
			// The argument is only tested against UNKNOWN; the layer disposed comes from
			// m_PrevLayer, so callers set both fields first.
			_beforeIndex = (int)m_PrevLayer;

			m_LayersScript[_beforeIndex].Dispose();
			m_Layers[_beforeIndex].SetActive( false );
		}
		int _nowIndex = (int)m_ActiveLayer;
		m_Layers[_nowIndex].SetActive( true );
		m_LayersScript[_nowIndex].Initialize();
		SingletonScript<InputManagerScript>.Instance.Reset();

		//使ってないリソースの開放
		Resources.UnloadUnusedAssets();
		
		//レイヤ遷移がされたら強制的に保存させる
		GameData.Flush ();
	}

	//------------------------------------------------
	/** クエスト選択から帰ってきた時専用 */
	public void ChangeStageSelectFromQuestionSelect() {
		// Started by name, so this string must match the coroutine method's name.
		StartCoroutine( "ExecChangeStageSelectFromQuestionSelect" );
	}

	/** クエスト選択からステージ選択に戻る */
	IEnumerator ExecChangeStageSelectFromQuestionSelect() {
		// Input stays blocked for the whole transition, which spans frames.
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( true );
		
		var _targetIndex = (int)MainLayer.STAGE_SELECT;				
		var _prevIndex = (int)MainLayer.QUESTION_SELECT;				
		this.m_Layers[ _targetIndex ].SetActive( true );
		m_LayersScript[_prevIndex].Dispose();
		this.m_Layers[ _prevIndex ].SetActive( false );
		
		//スクロール関連を扱いのでここで一時ストップをかける
		var _ssls = this.m_LayersScript[ _targetIndex ] as StageSelectLayerScript;
		yield return StartCoroutine( _ssls.SetScrollIndex() );

		// Stage select is shown first but initialized only after its scroll position is set.
		this.m_LayersScript[_targetIndex].Initialize();
		// Set directly rather than through SetNextLayer, so ChangePrevLayer afterwards returns to
		// quest select.
		this.m_PrevLayer = MainLayer.QUESTION_SELECT;
		this.m_ActiveLayer = MainLayer.STAGE_SELECT;

		SingletonScript<InputManagerScript>.Instance.Reset();

		//使ってないリソースの開放
		Resources.UnloadUnusedAssets();
		
		//レイヤ遷移がされたら強制的に保存させる
		GameData.Flush ();

		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode( false );
	}

	//------------------------------------------------
	/** LayerManagerGameObjectを表示 */
	public void EnableLayerManager() {
		gameObject.SetActive( true );
	}
	
	/** LayerManagerGameObjectを非表示 */
	public void DisableLayerManager() {
		gameObject.SetActive( false );
	}
}
