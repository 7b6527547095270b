/*
 * Stage-select screen layer. On the first Initialize it instantiates the stage-select canvas,
 * parents it under this layer, starts building the scroll list and sets up side banner ads; later
 * Initialize calls reuse that canvas. Each Initialize also clears new-question markers when
 * returning from the question-select layer, and shows either the tutorial arrow or the scroll bar
 * depending on GameData.IsTutorial. Banners are shown and hidden with the layer through OnEnable,
 * OnDisable and Dispose, but AdInitialize and AdDispose act only where IsiPhone5 reports true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using jp.co.lanvivia.ad;
using jp.co.zenvelia.resman.res;

public class StageSelectLayerScript : LayerBaseScript
{
	//描画用変数---------------------------
	Transform m_SelfTrans;
	StageSelectScrollListScript m_ScrollListScript;
	GameAsset m_CanvasAsset = null;
	GameObject m_CanvasObject = null;
	/// <summary>
	/// チュートリアル中に出す矢印オブジェクト
	/// </summary>
	GameObject m_TutorialArrow = null;

	/// <summary>
	/// チュートリアル中にスクロールバー
	/// </summary>
	GameObject m_ScrollBar = null;

	ViewAd m_RightAd = null;
	ViewAd m_LeftAd = null;

	
	//=================================================================
	//関数
	//=================================================================
	protected override void Awake()
	{
		//親クラスのAwake
		base.Awake();
	}

	protected override void Start()
	{
	}
	
	protected override void Update()
	{
	}

	/// <summary>
	/// Called both when returning from question select and before SetScrollIndex rebuilds the list,
	/// so neither sees stale new-question markers in GameData.
	/// </summary>
	private void NewQuestionInfoClear()
	{
		GameData.NewAppearPageList.Clear();
		GameData.NewQuestionAppear = 0;
		GameData.NewAppearPage     = -1;
		GameData.IsScrollLock = false;
	}

	public override void Initialize()
	{
		Debug.Log ("!!!!! LayerManagerScript.Instance.PrevLayer : " + SingletonScript<LayerManagerScript>.Instance.PrevLayer);
		if (SingletonScript<LayerManagerScript>.Instance.PrevLayer == 
		    LayerManagerScript.MainLayer.QUESTION_SELECT)
		{
			NewQuestionInfoClear();
		}
		GameData.AnimationStartPos = Vector3.zero;
		// m_ScrollListScript doubles as the built-once flag. Only DestroyStageSelectCanvasObject
		// clears it, and doing so makes the next Initialize rebuild the canvas.
		if(m_ScrollListScript == null)
		{
			//初期化--------------------------------------------------
			m_SelfTrans = transform;
			AssetLoadManager loadManager = AssetLoadManager.Instance;

			m_CanvasAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.StageSelect_Canvas));
			m_CanvasObject = GameObject.Instantiate(m_CanvasAsset.Asset) as GameObject;
			RectTransform canvasRect = m_CanvasObject.transform as RectTransform;

			// This path must match the canvas prefab hierarchy; otherwise FindChild returns null
			// and the GetComponent call below throws.
			Transform vertical = m_CanvasObject.transform.FindChild("HeaderBG/Mask/ScrollView/Content");
			//ScrollListの取得
			m_ScrollListScript = vertical.GetComponent<StageSelectScrollListScript>();

			//親子関係の設定
			canvasRect.SetParent (m_SelfTrans, false);

			AdInitialize();
			//Start内での初期化
			StartCoroutine(m_ScrollListScript.CreateScrollList());
		}
		
		// Looked up on every Initialize, so the canvas must already exist, which the branch above
		// ensures.
		m_TutorialArrow = m_CanvasObject.transform.FindChild("TutorialArrow").gameObject;
		m_ScrollBar = m_CanvasObject.transform.FindChild("HeaderBG/Mask/Scrollbar").gameObject;
		if(GameData.IsTutorial)
		{
			m_TutorialArrow.SetActive (true);
			m_ScrollBar.SetActive(false);
		}
		else
		{
			m_TutorialArrow.SetActive (false);
			m_ScrollBar.SetActive(true);
		}

	}
	public override void Dispose()
	{
		base.Dispose ();
		AssetLoadManager loadManager = AssetLoadManager.Instance;
		AdDispose();
	}

	public IEnumerator SetScrollIndex()
	{
		// There is nothing to rebuild before Initialize has created the list.
		if (m_ScrollListScript == null) yield break;
		NewQuestionInfoClear();
		GameData.AnimationStartPos = Vector3.zero;
		yield return StartCoroutine(m_ScrollListScript.ReCreateStageSelectList());
	}

	void AdInitialize()
	{
		if (!SingletonScript<UtilityManagerScript>.Instance.IsiPhone5())
		{
			return;
		}
		
		// バナー表示
		if(m_RightAd != null && m_LeftAd != null)
		{
			m_RightAd.Show();
			m_LeftAd.Show();
			return;
		}
		
		Debug.Log("[STAGE_SLECT_BANNER] Init");
		
		m_LeftAd = AdManager.Instance.CreateViewAd("StageSelect_Vertical_Left");
		m_LeftAd.Load();
		m_LeftAd.Show();
		m_LeftAd.SetScale(AdUtility.CalcStageSelectSideAdScale(m_LeftAd));
		m_LeftAd.SetAlign(ViewAd.VerticalAlign.Top, ViewAd.HorizontalAlign.Left);
		// Both banners use the header height as the first margin. The left banner passes
		// 10*ScreenInfo.Scale as the second argument and the right banner as the fourth, mirroring
		// their placement.
		m_LeftAd.SetMargins(AdUtility.QUESTION_SELECT_HEADER_PIXELS.y, 10*ScreenInfo.Scale, 0, 0);
		
		m_LeftAd.callback.onAdLoaded += 
			delegate(){
				Debug.Log("[STAGE_SLECT_BANNER] OnAdLoaded");
			};
		m_LeftAd.callback.onAdLoadFailed += 
			delegate(string err){
				Debug.Log("[STAGE_SLECT_BANNER] OnAdLoadFailed " + err);
			};
		
		// Only the left banner registers load callbacks, and those only log.
		m_RightAd = AdManager.Instance.CreateViewAd("StageSelect_Vertical_Right");
		m_RightAd.Load();
		m_RightAd.Show();
		m_RightAd.SetScale(AdUtility.CalcStageSelectSideAdScale(m_RightAd));
		m_RightAd.SetAlign(ViewAd.VerticalAlign.Top, ViewAd.HorizontalAlign.Right);
		m_RightAd.SetMargins(AdUtility.QUESTION_SELECT_HEADER_PIXELS.y, 0, 0, 10*ScreenInfo.Scale);
	}

	void AdDispose()
	{
		if (!SingletonScript<UtilityManagerScript>.Instance.IsiPhone5())
		{
			return;
		}

		if(m_RightAd != null)
		{
			m_RightAd.Hide();
		}
		if(m_LeftAd != null)
		{
			m_LeftAd.Hide();
		}
	}

	private void DestroyStageSelectCanvasObject()
	{
		if(m_CanvasObject != null)
		{
			GameObject.Destroy(m_CanvasObject);
			m_CanvasObject = null;
			m_ScrollListScript = null;
		}
	}

	private void OnDisable()
	{
		if(m_LeftAd != null)
		{
			m_LeftAd.Hide();
		}
		if(m_RightAd != null)
		{
			m_RightAd.Hide();
		}

		// Uses the m_TutorialArrow reference found in Initialize, so the layer must have been
		// initialized before it is disabled.
		m_TutorialArrow.SetActive (false);
	}
	
	private void OnEnable()
	{
		if(m_LeftAd != null)
		{
			m_LeftAd.Show();
		}
		if(m_RightAd != null)
		{
			m_RightAd.Show();
		}
	}
}
