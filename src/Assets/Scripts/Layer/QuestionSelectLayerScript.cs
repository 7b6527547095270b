/*
 * Runs the question select screen: it builds the scroll canvas once from a loaded asset, wires the
 * scroll rect, infinite list and stage label scroller to each other, and waits for the first
 * background image before background setup. Open and close animations tween the header and
 * background together while touch input is blocked. Question taps load the chosen question
 * asynchronously and then switch to the game layer, or to the event layer. Purchase requests and
 * their result handlers share the same input block, and bottom and side ads are created once and
 * afterwards only shown or hidden as the layer opens and closes.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.ad;

/// <summary>
/// A layer whose canvas and child references live only between Initialize and Dispose; the null
/// check on the scroll rect decides whether they must be rebuilt.
/// </summary>
public class QuestionSelectLayerScript : LayerBaseScript
{
  private QuestionCustomScrollRect m_QSScrollRect;
  private QuestionSelectLabelScrollScript m_LabelScrollScript;
  private InfiniteScroll m_InfiniteScroll;
  private BackGroundControllerScript m_BackGroundScript;
  private Transform m_SelfTrans;
  private GameAsset m_CanvasAsset;
  private GameObject m_CanvasObject;
  private GameObject m_ConnectViewObject;
  private RectTransform m_TutorialArrowObject;
  private ViewAd m_RightAd;
  private ViewAd m_LeftAd;
  private ViewAd m_BottomCenter;
  private ViewAd m_BottomRight;
  private ViewAd m_BottomLeft;
  /// <summary>
  /// Set on the first bottom-ad setup so the center-or-split creation runs at most once per layer
  /// instance.
  /// </summary>
  private bool m_IsBottomAdInitialized;

  protected override void Awake()
  {
    base.Awake();
    m_SelfTrans = transform;
  }

  protected override void Start(){}
  protected override void Update(){}

	/// <summary>
	/// Safe to call again after Dispose: destroying the canvas resets the scroll rect to null, so
	/// the whole build block runs again, while background setup and ads are refreshed on every
	/// call.
	/// </summary>
	public override void Initialize()
	{
		//無理やり３画面モードを解除出来る場所。リザルト画面からリトライすると３画面になる。。
		GameData.IsViewModeOn = false;

	    // チュートリアルならスクロールをロック
	    if (GameData.IsTutorial)
	    {
	      // The lock is only set here; OnClick reads it to accept taps in tutorial mode whatever
	      // the scroll state is.
	      GameData.IsScrollLock = true;
	    }
	    
		// The scroll rect doubles as the "canvas already built" marker.
		if(m_QSScrollRect == null)
		{
			m_BackGroundScript = m_SelfTrans.FindChild ("BackGround").GetComponent<BackGroundControllerScript> ();
			AssetLoadManager assetLoadManager = AssetLoadManager.Instance;
			m_CanvasAsset = assetLoadManager.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.QuestionSelect_Canvas));
			m_CanvasObject = ( GameObject )Instantiate ( m_CanvasAsset.Asset );
			RectTransform canvasRect = m_CanvasObject.transform as RectTransform;
			canvasRect.SetParent(m_SelfTrans, false);

			m_TutorialArrowObject = m_CanvasObject.transform.FindChild ("TutorialArrow") as RectTransform;
			m_TutorialArrowObject.gameObject.SetActive (false);

		    var cS = m_CanvasObject.transform.FindChild("HeaderBG/Root/Mask/ScrollView");
		    m_QSScrollRect = cS.GetComponent<QuestionCustomScrollRect>();

		    var cSc = m_CanvasObject.transform.FindChild("HeaderBG/Root/Mask/ScrollView/Content");
		    m_InfiniteScroll = cSc.GetComponent<InfiniteScroll>();

		    var cSSN = m_CanvasObject.transform.FindChild("ScrollStageName");
		    m_LabelScrollScript = cSSN.GetComponent<QuestionSelectLabelScrollScript>();
			// The scroll rect and label scroller hold references to each other, so both must be
			// assigned before InitializeLabelScroll runs.
			m_QSScrollRect.m_LabelScrollScript = m_LabelScrollScript;
		    m_LabelScrollScript.m_CustomScrollRect = m_QSScrollRect;
		    m_LabelScrollScript.m_InifiniteScroll = m_InfiniteScroll;

			m_ConnectViewObject = m_CanvasObject.transform.FindChild ("ConnectViewText").gameObject;
			m_ConnectViewObject.SetActive (false);
			
			m_QSScrollRect.BGCS = m_BackGroundScript;
			
			// The background list is cleared before the list is rebuilt so old entries are not
			// mixed with new ones; BackGroundInitialize waits on this list filling up.
			m_InfiniteScroll.ClearBGList();
			m_InfiniteScroll.CreateQuestionSelectScrollList(m_QSScrollRect);

			// Called once by hand before it is registered as the stop callback, so the list shows
			// the current play stage before any scroll has happened.
			OnScrollStopCallBack();

			m_QSScrollRect.SetSmooth(15f);
			// Seeds the scroll rect with the stage index that was last played.
			m_QSScrollRect.DiffScrollIndex = GameData.PlayStageIndex;
		    m_QSScrollRect.OnScrollStopCallback = OnScrollStopCallBack;
		    
		    m_LabelScrollScript.InitializeLabelScroll();
		    
		}
		// Started outside the build block, so the background is set up again on every Initialize.
		StartCoroutine (BackGroundInitialize ());

    AdInitialize();
		SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode = false;
  }
  
  public override void Dispose ()
	{
		// Releases the asset reference before destroying the canvas; ads are only hidden, not
		// discarded, so a later AdInitialize can reuse them.
		base.Dispose ();
		QuestionSelectDispose ();
		m_BackGroundScript.BGDispose ();
    AdDispose();
	}

	// チュートリアルのひし形の位置を変更する
	public void SetTutorialArrow(bool _isActive, Vector3 _pos)
	{
		// Position is set before activation so the marker never shows a frame at its old place.
		m_TutorialArrowObject.localPosition = _pos;
		m_TutorialArrowObject.gameObject.SetActive (_isActive);
	}

	//非同期で作成されているのでロッドが全てそろった所からバックグラウンド作成
	IEnumerator BackGroundInitialize()
	{
    // Input stays blocked until the first background entry reports Finished; an empty list keeps
    // the first loop waiting each frame.
    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
		while(m_InfiniteScroll.BackGroundImageDoc.Count <= 0)
		{
			yield return null;
		}
		while(!m_InfiniteScroll.BackGroundImageDoc[0].Finished)
		{
			yield return null;
		}
		m_BackGroundScript.Initialize(m_InfiniteScroll, m_QSScrollRect);
    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}

	/// <summary>
	/// The header grows from a small scale while moving from GameData.AnimationStartPos to its
	/// resting spot, and the background does the same in its own units; each tween clears its own
	/// flag when done.
	/// </summary>
	IEnumerator InAnimation()
	{
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

		RectTransform selectHeaderRect = m_CanvasObject.transform.FindChild ("HeaderBG/Root") as RectTransform;
		if(selectHeaderRect == null)
		{
			yield break;
		}
		// UIアニメーション
		bool isUIScaleAnimating = true;
		StartCoroutine( Vector3Animation( new Vector3(0.15f,0.2f,1f), new Vector3(1f,1f,1f), 0.2f,
			(Vector3 uiUpdateVector3) => {
				selectHeaderRect.localScale = uiUpdateVector3;
			},
			()=>{ 
				isUIScaleAnimating = false;
			} 
		)
    );

    bool isUITransformAnimating = true;
		StartCoroutine (Vector3Animation (GameData.AnimationStartPos, new Vector3(0f,-317.5f,0f), 0.2f,
			(Vector3 uiUpdateVector3) => {
				selectHeaderRect.localPosition = uiUpdateVector3;
			},
			()=>{
				isUITransformAnimating = false;
			} 
		)
    );

		Transform bgTransform = m_BackGroundScript.transform;
    // バックグラウンドアニメーション
    bool isBackGroundScaleAnimating = true;
		StartCoroutine( Vector3Animation( new Vector3(0.12f,0.1f,0f), new Vector3(1f,1f,1f), 0.2f,
			(Vector3 bgUpdateVector3) => {
				bgTransform.localScale = bgUpdateVector3;
			},
			()=>{ 
        isBackGroundScaleAnimating = false;
			} 
		)
    );

		// Converts the UI start position into background space: for example AnimationStartPos
		// (128, -320, 0) divided by 64 is (2, -5, 0), then y plus 5 gives (2, 0, 0).
		Vector3 newStartPos = GameData.AnimationStartPos / 64;
		newStartPos.y = newStartPos.y + 5f;

    bool isBackGroundTransformAnimating = true;
		StartCoroutine (Vector3Animation (newStartPos, new Vector3(0f,0f,1f), 0.2f,
			(Vector3 bgUpdateVector3) => {
				bgTransform.localPosition = bgUpdateVector3;
			},
			()=>{
        isBackGroundTransformAnimating = false;
			} 
		)
    );

    // Started by method name; yielding on it holds this coroutine until the first background image
    // is ready and setup has run.
    yield return StartCoroutine("BackGroundInitialize");


    while (isUIScaleAnimating && isUITransformAnimating && isBackGroundScaleAnimating && isBackGroundTransformAnimating == true)
    {
      yield return null;
    }


    // Ads are brought up only after the open animation, and input is released last.
    AdInitialize();
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}


	/// <summary>
	/// The given action runs only after the close animation has finished and the layer has been
	/// disposed.
	/// </summary>
	public void StartCloseAnimation(UnityAction _action)
	{
		StartCoroutine (OutAnimation (_action));
	}


	IEnumerator OutAnimation(UnityAction _action)
	{
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

		// Buttons, the stage label and the header image go away, and ads are hidden, before the
		// shrink animation starts.
		HideQuestionObject ();


		RectTransform selectHeaderRect = m_CanvasObject.transform.FindChild ("HeaderBG/Root") as RectTransform;
		if(selectHeaderRect == null)
		{
			yield break;
		}
		// UIアニメーション
		bool isUIScaleAnimating = true;
		StartCoroutine( Vector3Animation( new Vector3(1f,1f,1f), new Vector3(0.15f,0.2f,1f), 0.2f,
			(Vector3 uiUpdateVector3) => {
				selectHeaderRect.localScale= uiUpdateVector3;
			},
			()=>{ 
				isUIScaleAnimating = false;
			} 
		)
    );

    bool isUITransformAnimating = true;
		StartCoroutine (Vector3Animation(new Vector3(0f,-317.5f,0f) , GameData.AnimationClosePos, 0.2f,
			(Vector3 uiUpdateVector3) => {
				selectHeaderRect.localPosition = uiUpdateVector3;
			},
			()=>{
				isUITransformAnimating = false;
			} 
		)
    );

		Transform bgTransform = m_BackGroundScript.transform;

    // バックグラウンドアニメーション
    bool isBackGroundScaleAnimating = true;
		StartCoroutine( Vector3Animation( new Vector3(1f,1f,1f), new Vector3(0.12f,0.1f,0f), 0.2f,
			(Vector3 bgUpdateVector3) => {
				bgTransform.localScale = bgUpdateVector3;
			},
			()=>{ 
        isBackGroundScaleAnimating = false;
			} 
		)
    );

		// Same conversion as the open path but for the close target: AnimationClosePos (64, 0, 0)
		// divided by 64 is (1, 0, 0), and y plus 5 gives (1, 5, 0).
		Vector3 newClosePos = GameData.AnimationClosePos / 64;
    Debug.Log("!!! AnimationClosePos : " + GameData.AnimationClosePos);
    Debug.Log("!!! _newClosePos : " + newClosePos);
		newClosePos.y = newClosePos.y + 5f;

    bool isBackGroundTransformAnimating = true;
		StartCoroutine (Vector3Animation (new Vector3(1f,1f,1f), newClosePos, 0.2f,
			(Vector3 bgUpdateVector3) => {
				bgTransform.localPosition = bgUpdateVector3;
			},
			()=>{ 
        isBackGroundTransformAnimating = false;
			} 
		)
    );

    while (isUIScaleAnimating && isUITransformAnimating && isBackGroundScaleAnimating && isBackGroundTransformAnimating == true)
    {
      yield return null;
    }

		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
		// Dispose runs before the callback, so the callback sees the canvas already destroyed and
		// the asset released.
		Dispose ();
		_action ();
	}

	/// <summary>
	/// Linear tween driven by frame time: with _time 0.2 and frames of about 0.016 s it takes about
	/// 13 frames. The final update after the loop makes the exact end value land even when _time is
	/// zero or less and the loop never runs.
	/// </summary>
	IEnumerator Vector3Animation(Vector3 _start, Vector3 _end, float _time, UnityAction<Vector3> _update, UnityAction _ecb)
	{
		float timeCounter = 0.0f;
		while(timeCounter < _time)
		{
			timeCounter += Time.deltaTime;
			// Vector3.Lerp clamps the ratio to 0..1, so the last frame cannot overshoot the end
			// value.
			Vector3 result = Vector3.Lerp (_start, _end, timeCounter / _time);
			_update (result);
			yield return 0;
		}
		_update (_end);
		_ecb ();
	}

	void HideQuestionObject()
	{
		Transform canvasTrans = m_CanvasObject.transform;
		canvasTrans.FindChild ("ScrollStageName").gameObject.SetActive (false);
		canvasTrans.FindChild ("BackButton").gameObject.SetActive (false);
		canvasTrans.FindChild ("ViewButton").gameObject.SetActive (false);
		canvasTrans.FindChild ("MenuButton").gameObject.SetActive (false);
		// Only the Image component is removed; the HeaderBG object itself stays, since its Root
		// child is animated next.
		Destroy (canvasTrans.FindChild ("HeaderBG").GetComponent<UnityEngine.UI.Image> ());

    AdDispose();
	}

	/// <summary>
	/// Set the scroll target.
	/// </summary>
	/// <param name="_targetStageUID">Target stage UID.</param>
	public void SetScrollTarget(int _targetStageUID)
	{
		//stageUIDはあくまで問題識別用IDなので配列の添字とstageIndexとは違う
		int targetStageIndex = -1;
		// The match uses stageUID minus 1, so a UID of 5 matches a target of 4. If no stage
		// matches, the index stays -1 and is passed on as is.
		int stageNum = GameData.Composition.stageList.Count;
		for(int i = 0; i < stageNum; ++i)
		{
			if(GameData.Composition.stageList[i].stage.stageUID - 1 == _targetStageUID)
			{
				targetStageIndex = i;
				break;
			}
		}

		// Only the visible list item whose page index equals the target stage is refreshed with
		// that stage's data.
		foreach(var item in m_InfiniteScroll.m_ScriptList)
		{
			if(targetStageIndex == item.PageIndex)
			{
				item.UpdateItem(GameData.Composition.stageList[targetStageIndex]);
			}
		}
		
        //スクロールポジションの移動
		int diff = targetStageIndex - GameData.PlayStageIndex;
		// The scroll gets the target index and its offset from the play stage: target 7 with play
		// stage 3 gives a diff of 4.
		m_QSScrollRect.StartTargetScroll(targetStageIndex, diff);
	}

	private void QuestionSelectDispose()
	{

		AssetLoadManager assetLoadManager = AssetLoadManager.Instance;
		// The asset reference exists only after Initialize has built the canvas, hence the null
		// check.
		if (m_CanvasAsset != null)
		{
			assetLoadManager.ReleaseAssetRef (m_CanvasAsset);
		}

		DestroyQuestionSelectCanvasObject ();
	}

	//生成したオブジェクトをすべて削除する
	private void DestroyQuestionSelectCanvasObject()
	{
		if(m_CanvasObject != null)
		{
			GameObject.Destroy (m_CanvasObject);
			// Clearing these fields makes the next Initialize rebuild the canvas; the label
			// scroller field is left as it is.
			m_CanvasObject = null;
			m_QSScrollRect = null;
			m_InfiniteScroll = null;
		}
	}

    private void OnScrollStopCallBack()
    {
        Debug.Log("!!!!!!!!!! OnScrollStopCallBack : " + m_InfiniteScroll.ListCenterIdx);

        // Refreshes the list from the current play stage's data, with an empty completion
        // callback.
        StageComposition.Data _compositeData = GameData.Composition.stageList[GameData.PlayStageIndex];
        m_InfiniteScroll.UpdateListItem(_compositeData, ()=>{});
    }

    /// <summary>
    /// The argument is "stageIndex,questionIndex", for example "2,5". A missing second part or
    /// non-numeric text makes indexing or int.Parse throw before any sound or loading starts.
    /// </summary>
    public void OnClick(string _arg)   
    {
      	// チュートリアルでスクロールロック中ならスクロール状態に関わらず受け付ける
      	bool isTutorialScrollLock = GameData.IsTutorial && GameData.IsScrollLock == true;

        // Taps are accepted only while the scroll rect is in the INITIAL_DRAG state, unless the
        // tutorial scroll lock is on.
        if (m_QSScrollRect.State != QuestionCustomScrollRect.ScrollState.INITIAL_DRAG && !isTutorialScrollLock)
        {
          return;
        }

      
        string[] args = _arg.Split(',');
        int stageIndex = int.Parse(args[0]);
        int questionIndex = int.Parse(args[1]);

        SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);
        
        StageInformation stageData = GameData.Composition.stageList[stageIndex].stage;
        
        // イベントページの遷移
        if (GameData.CurrentStage.hasEventPage)
        {
            int stageUID = stageData.stageUID;
            var collaboInstance = SingletonScript<CollaboManagerScript>.Instance.GetEventInstance(stageUID.ToString());
            // The event layer is chosen only when both the menu index and the stage UID match the
            // event instance; otherwise the normal question load follows.
            if (questionIndex == collaboInstance.SerialMenuIndex && stageUID == collaboInstance.StageLabelId)
            {
                SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.COLLABO);
                return;
            }
        }
        
        //問題を生成
        QuestionConnectView(true);
        // The connect view blocks input while the question is created, and the completion callback
        // lifts the block before switching to the game layer.
        StartCoroutine(SingletonScript<QuestionManagerScript>.Instance.CreateQuestionAsync(stageData.questions[questionIndex], () => {
            QuestionConnectView(false);

            //遊戯シーンに遷移
            SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.GAME);
        }));
    }

	/// <summary>
	/// Input blocking and the connect text are toggled together so the overlay is never shown while
	/// taps still get through.
	/// </summary>
	public void QuestionConnectView(bool _isView)
	{
		if (_isView) 
		{
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode (true);
			m_ConnectViewObject.SetActive (true);
		} 
		else 
		{
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode (false);
			m_ConnectViewObject.SetActive (false);
		}
	}

	/// <summary>
	/// Returns false when there is no center item, when it lacks the item script, or when
	/// ViewChange refuses the change; only a successful change returns true.
	/// </summary>
	public bool OnClickViewButton(bool _isOn)
	{
		//センターサムネイルのビューモードを変更する
		RectTransform showItem = m_InfiniteScroll.CenterItem;
		if(showItem == null)
		{
			return false;
		}
		QuestionManageItemScript script = showItem.GetComponent<QuestionManageItemScript> ();
		if(script == null)
		{
			return false;
		}
		if(!script.ViewChange(_isOn))
		{
			return false;
		}
		return true;
	}

  public void OnBuyButton()
  {
    // Input stays blocked until one of the four purchase result handlers below turns it back on;
    // the layer's object name goes with the request.
    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
    PurchaseManager.PurchaseRequest(GameData.CurrentStage.unlockCondition.purchaseItem.sku, gameObject.name);
  }

  private void OnPurchaseFinished(string _sku)
  {
    Debug.Log("Unity **_sku: " + _sku);
    Debug.Log("Unity **OnPurchaseFinished**");

    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);

    // 購入したアイテムの情報に基づいた処理を実行する
    jp.co.lanvivia.physics.shop.ExecutorFactory.create(_sku).Exec();
  }

  private void OnPurchaseFailed()
  {
    Debug.Log("Unity **OnPurchaseFailed**");

    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
  }

  private void OnPurchaseRestored(string _skus)
  {
    Debug.Log("Unity **OnPurchaseRestored**");

    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
  }

  private void OnPurchaseRestoreFailed()
  {
    Debug.Log("Unity **OnPurchaseRestoreFailed**");

    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
  }

  /// <summary>
  /// When NeedAdInitialize reports false, existing ads are only shown again. Otherwise bottom ads
  /// are created once as either one center ad or a left and right pair, every bottom ad is loaded
  /// and shown, and on devices IsiPhone5 accepts, the two vertical side ads are created or shown
  /// again.
  /// </summary>
  private void AdInitialize()
  {
    if (! NeedAdInitialize())
    {
      AdShow();
      return;
    }

    if (! m_IsBottomAdInitialized)
    {
      m_IsBottomAdInitialized = true;

      m_BottomCenter = AdManager.Instance.CreateViewAd("QuestionSelect_Horizontal_Center");
      //　中央の広告が無い場合は左右２つに分かれる
      if (m_BottomCenter != null)
      {
        // Base size is 320 by 50 times the screen scale; the scale helper gets 1 for the single
        // center ad and 2 for each ad of the split pair.
        m_BottomCenter.Size = new Vector2(320f * ScreenInfo.Scale, 50f * ScreenInfo.Scale);
        m_BottomCenter.SetScale(AdUtility.CalcQuestionSelectBottomAdScale(m_BottomCenter, 1));
        m_BottomCenter.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);
      } else {
        
        // Left
        m_BottomLeft = AdManager.Instance.CreateViewAd("QuestionSelect_Horizontal_Left");
        m_BottomLeft.Load();
        m_BottomLeft.Show();
        m_BottomLeft.Size = new Vector2(320f * ScreenInfo.Scale, 50f * ScreenInfo.Scale);
        m_BottomLeft.SetScale(AdUtility.CalcQuestionSelectBottomAdScale(m_BottomLeft, 2));
        m_BottomLeft.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);
        var size = m_BottomLeft.Size.x * m_BottomLeft.GetScale().x;
        // Both split ads start center-aligned, so the left one moves left by half its scaled
        // width: a size of 640 at scale 0.5 is 320 wide, a shift of 160.
        m_BottomLeft.Position = new Vector2(m_BottomLeft.Position.x - size / 2, m_BottomLeft.Position.y);
        
        // Right
        m_BottomRight = AdManager.Instance.CreateViewAd("QuestionSelect_Horizontal_Right");
        m_BottomRight.Load();
        m_BottomRight.Show();
        m_BottomRight.Size = new Vector2(320f * ScreenInfo.Scale, 50f * ScreenInfo.Scale);
        m_BottomRight.SetScale(AdUtility.CalcQuestionSelectBottomAdScale(m_BottomRight, 2));
        m_BottomRight.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);
        var size2 = m_BottomRight.Size.x * m_BottomRight.GetScale().x;
        // The mirror step moves the right ad right by half its scaled width, so the two meet at
        // the screen center.
        m_BottomRight.Position = new Vector2(m_BottomRight.Position.x + size2 / 2, m_BottomRight.Position.y);
      }
    }

    // Runs on every setup call, so ads made here are loaded and shown a second time right after
    // creation.
    if (m_BottomLeft != null)
    {
        m_BottomLeft.Load();
        m_BottomLeft.Show();
    }
    if (m_BottomCenter != null)
    {
      m_BottomCenter.Load();
      m_BottomCenter.Show();
    }
    if (m_BottomRight != null)
    {
        m_BottomRight.Load();
        m_BottomRight.Show();
    }

    if (! SingletonScript<UtilityManagerScript>.Instance.IsiPhone5())
    {
      return;
    }

    // Side ads already exist from an earlier call, so they are only shown again.
    if (m_RightAd != null && m_LeftAd != null)
    {
      m_RightAd.Show();
      m_LeftAd.Show();
      return;
    }

    m_LeftAd = AdManager.Instance.CreateViewAd("QuestionSelect_Vertical_Left");
    m_LeftAd.Load();
    m_LeftAd.Show();
    m_LeftAd.SetScale(AdUtility.CalcStageSelectSideAdScale(m_LeftAd));
    m_LeftAd.SetAlign(ViewAd.VerticalAlign.Top, ViewAd.HorizontalAlign.Left);
    // Both side ads start below the header height, and each keeps 10 scaled units from its own
    // screen edge.
    m_LeftAd.SetMargins(AdUtility.QUESTION_SELECT_HEADER_PIXELS.y, 10f * ScreenInfo.Scale, 0, 0);

    m_RightAd = AdManager.Instance.CreateViewAd("QuestionSelect_Vertical_Right");
    m_RightAd.Load();
    m_RightAd.Show();
    m_RightAd.SetScale(AdUtility.CalcStageSelectSideAdScale(m_RightAd));
    m_RightAd.SetAlign(ViewAd.VerticalAlign.Top, ViewAd.HorizontalAlign.Right);
    m_RightAd.SetMargins(AdUtility.QUESTION_SELECT_HEADER_PIXELS.y, 0, 0, 10f * ScreenInfo.Scale);
  }

  /// <summary>
  /// Shows whatever ads already exist; side ads are touched only on devices IsiPhone5 accepts.
  /// </summary>
  private void AdShow()
  {
    if (m_BottomCenter != null)
    {
      m_BottomCenter.Show();
    }
    if (m_BottomRight != null)
    {
      m_BottomRight.Show();
    }
     if (m_BottomLeft != null)
    {
      m_BottomLeft.Show();
    }

    if (! SingletonScript<UtilityManagerScript>.Instance.IsiPhone5())
    {
      return;
    }

    if (m_RightAd != null)
    {
      m_RightAd.Show();
    }
    if (m_LeftAd != null)
    {
      m_LeftAd.Show();
    }
  }


  /// <summary>
  /// Ads are hidden, not destroyed, so the same instances can be shown again on the next open.
  /// </summary>
  private void AdDispose()
  {
    if (m_BottomCenter != null)
    {
      m_BottomCenter.Hide();
    }
    if (m_BottomRight != null)
    {
      m_BottomRight.Hide();
    }
     if (m_BottomLeft != null)
    {
      m_BottomLeft.Hide();
    }

    if (! SingletonScript<UtilityManagerScript>.Instance.IsiPhone5())
    {
      return;
    }

    if (m_RightAd != null)
    {
      m_RightAd.Hide();
    }
    if (m_LeftAd != null)
    {
      m_LeftAd.Hide();
    }
  }

  /// <summary>
  /// Returns true only when no bottom ad exists and the side ads are not both present on a device
  /// IsiPhone5 accepts. On other devices the side part is always true, so the result depends only
  /// on the bottom ads.
  /// </summary>
  private bool NeedAdInitialize()
  {
    var needSideAdInitialize =
      (SingletonScript<UtilityManagerScript>.Instance.IsiPhone5()
      && m_RightAd != null && m_LeftAd != null) == false;

    var needBottomAdInitialize =
      m_BottomCenter == null && m_BottomLeft == null && m_BottomRight == null;

    return needSideAdInitialize && needBottomAdInitialize;
  }
}
