/*
 * Works like the numbered menu entry, with a thumbnail and a clear-count label added. Initialize
 * loads two UI text assets through the AssetLoadManager cached in Awake, builds the button child
 * and a thumbnail child, and places the entry by its 1-based index. SetButtonState picks the
 * overlay sprite by state; for a question whose displayed id isn't -1 it starts a coroutine that
 * waits for the thumbnail asset, and it fills the number and clear count, while id -1 blanks all
 * three. TouchAction routes to the collabo layer or builds the question before the game layer.
 * Dispose destroys both text objects, releases both asset references and stops running coroutines.
 */
using UnityEngine;
using System.Collections;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.manager;
using jp.co.lanvivia.physics.collabo;
using jp.co.zenvelia.resman.res;

public class MenuItemTypeBScript: MenuItemBaseScript {
	// サムネが入ってるディレクトリ
	private const string THUMB_DIR_PATH = "Texture/menu/Thumbnail/";
	// サムネ画像の名前
	private const string THUMB_PNG_NAME = "thumb_{id}";
	
	private const int NUMBER_ORDER = 2;
	 
	private FontGeneratorScript			m_NumberGenerator;
	private SpriteRenderer				m_OverlaySprite;
	private GameObject					m_ButtonObject;
	private SpriteRenderer				m_ThumbSprite;
	private FontGeneratorScript			m_ClearCount;
	private TextMesh					m_NumberText;
	private TextMesh					m_ClearCountText;
    private GameAsset                   m_NumberTextAsset;
    private GameAsset                   m_ClearCountTextAsset;
    private AssetLoadManager            loadManager;

	/*
	 * 各パーツのオフセット:メニュー項目における問題番号
	 */
	private Vector3 NUMBER_OFS = new Vector3(-0.69f,0.39f,0f);

    protected override void Awake () {
        base.Awake();
        // Initialize and Dispose read loadManager, so Awake must have run before either is called.
        loadManager = AssetLoadManager.Instance;
    }

	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update ();
	}
	
	/*
	 * メニュ項目を初期化します
	 * 
	 * _state:初期化状態
	 * _idx:番号
	 * _parent:親オブジェクトのトランスフォーム
	 */
	public override void Initialize (ItemState _state,int _idx,Transform _parent) {
		base.Initialize (_state, _idx, _parent);


        Sprite[] sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
        m_NumberTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.MenuNumberObject));
        m_NumberText = ((GameObject)Instantiate(m_NumberTextAsset.Asset)).GetComponent<TextMesh>();
        m_NumberText.transform.position = new Vector3(-1.1f,0.65f,-10f);
        m_NumberText.GetComponent<Renderer>().sortingOrder = 2;
        m_NumberText.gameObject.transform.parent = this.transform;
       
		// ----------------
		// ボタンの初期化
		m_ButtonObject = new GameObject("ButtonObject");
		m_ButtonObject.tag = "button";
		int mask = LayerMask.NameToLayer("Button");
		m_ButtonObject.layer = mask;
		
		m_OverlaySprite = m_ButtonObject.AddComponent<SpriteRenderer>();
		Sprite notOpenSprite =  System.Array.Find(
			sprites,
			(Sprite _sprite) => {
				return _sprite.name.Equals(NOT_OPEN_IMG_PATH);
			}
		);
		
		m_OverlaySprite.sprite = notOpenSprite;
		// Sorting order 1 against the number text's 2 keeps the number drawn over the overlay
		// within the same sorting layer.
		m_OverlaySprite.sortingOrder = 1;
		// colliderをつける
		
		m_ButtonObject.AddComponent<BoxCollider2D>();
		
		//　ボタンクラスをつけます
		ButtonScript script = m_ButtonObject.AddComponent<ButtonScript>();
		
		Sprite downSprite =  System.Array.Find(
			sprites,
			(Sprite _sprite) => {
				return _sprite.name.Equals(BUTTON_DOWN_IMG_PATH);
			}
		);
		
		script.m_DownSprite = downSprite;
		script.m_SpriteRenderer = m_OverlaySprite;
		
		// For example, _idx 7 gives "MENU_07"; when no ButtonLabel name matches, the label is left
		// unchanged.
		string s_name = "MENU_{id}".Replace("{id}", string.Format("{0:D2}",_idx));
		ButtonScript.ButtonLabel[] enums = (ButtonScript.ButtonLabel[])System.Enum.GetValues(typeof(ButtonScript.ButtonLabel));
		for (int i = 0, m = enums.Length; i < m; i++) {
			if(enums[i].ToString()==s_name){
				script.m_ButtonLabel = enums[i];
				break;
			}
		}
		// サムネ用のオブジェクトの初期化
		// -----------------
		Transform _thumbtrans = new GameObject ("Thumbnail").transform;
		m_ThumbSprite = _thumbtrans.gameObject.AddComponent<SpriteRenderer> ();
		// The position and scale are set while the object has no parent. When the parent is
		// assigned below, Unity keeps these world values, so the final local offset depends on
		// where m_SelfTrans is at that moment.
		_thumbtrans.localPosition = new Vector3 (0.3f, 0.0f, 0.0f);
		_thumbtrans.localScale = new Vector3 (0.6f, 0.6f, 1f);
		
		_thumbtrans.parent = this.m_SelfTrans;
		// -------
		
		// ------
		m_ButtonObject.transform.parent = this.m_SelfTrans;
		Debug.Log (this.m_SelfTrans);
        // 1-based: item 1 takes MENU_ITEM_POS[0]. The children follow this move.
        m_SelfTrans.position = MENU_ITEM_POS[_idx-1];
		m_SelfTrans.parent = _parent;


		// 残り問題数
		m_ClearCountTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ClearCountNumberObject));
        m_ClearCountText = ((GameObject)Instantiate(m_ClearCountTextAsset.Asset)).GetComponent<TextMesh>();
        m_ClearCountText.gameObject.transform.parent = this.transform;
        // This text is parented before its local position and scale are set, so the offset and the
        // 0.75 scale are relative to this.transform, unlike the number text, whose world position
        // is set first.
        m_ClearCountText.transform.localPosition = new Vector3(-0.56f,-0.3f,-10f);
        m_ClearCountText.transform.localScale = new Vector3(0.75f,0.75f,1f);
	}
	
	/*
	 * 表示されている状態を変更する関数です。
	 */
	public override void SetButtonState (ItemState _state, string _pageLabel) {
		base.SetButtonState (_state,_pageLabel);
        Sprite[] sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		Sprite sprite;
		// LOCK hides only the number and returns; the thumbnail and the clear-count text keep
		// whatever they last showed.
		if(_state==ItemState.LOCK){
			sprite = System.Array.Find(
				sprites,
				(Sprite _sprite) => {
					return _sprite.name.Equals(NOT_OPEN_IMG_PATH);
				}
			);
			m_OverlaySprite.sprite = sprite;
			m_NumberText.GetComponent<Renderer> ().enabled = false;
			return;
		}else if(_state==ItemState.NOT_CLEAR){
			sprite = System.Array.Find(
				sprites,
				(Sprite _sprite) => {
					return _sprite.name.Equals(NOT_CLEAR_IMG_PATH);
				}
			);
			m_OverlaySprite.sprite = sprite;
		}else if(_state==ItemState.CLEAR){
			m_OverlaySprite.sprite = null;
		}
		// 問題情報
		QuestionInformation _info =
			GameData.CurrentStage.stage.questions[m_ButtonIdx-1];

		// -1 marks a slot with no displayed question; the else branch clears the thumbnail and
		// both texts.
		if (_info.displayedQuestionId != -1) {
			// Trace: questionUID 5 gives _questionIdx 4, and the clear-count call below receives
			// 3.
			int _questionIdx = (int)_info.questionUID-1;

			//------thumbnail 
            var stageSelectResource = StageselectResourceManager.Instance.currentResource;
            // Wraps the displayed id onto the thumbnail array. For example, if QUESTION_NUM were
            // 10, displayed id 12 maps to index 2 and id 10 maps to index 9.
            var thumbnailId = (_info.displayedQuestionId-1)%GameData.QUESTION_NUM;
            // A null thumbnail entry starts no load, so the sprite from an earlier call stays on
            // screen.
            if (stageSelectResource.thumbnails[thumbnailId]!=null)
            {
                StartCoroutine(LoadThumbnailSprite(stageSelectResource.thumbnails[thumbnailId], m_ThumbSprite));
            }
            //------number text
            m_NumberText.GetComponent<Renderer> ().enabled = true;
			string numstr = string.Empty+_info.displayedQuestionId;
			m_NumberText.text = string.Empty+(numstr);
			//-----clear cnt 
			m_ClearCountText.text = string.Empty + GameData.GetClearCnt(_questionIdx - 1);
		}else{
			m_ThumbSprite.sprite =  null;
			m_NumberText.GetComponent<Renderer> ().enabled = true;
			m_NumberText.text = string.Empty;
			m_ClearCountText.text = string.Empty;
		}
	}
    /// <summary>
    /// Clears the renderer at once, then polls once per frame until the asset reports Finished,
    /// then shows it. If the loaded object isn't a Sprite, the cast yields null and the renderer
    /// stays empty. Each SetButtonState call starts a new run without stopping earlier ones, so the
    /// run that finishes last sets the sprite.
    /// </summary>
    private IEnumerator LoadThumbnailSprite(GameAsset asset,SpriteRenderer renderer)
    {
        renderer.sprite = null;
        while (!asset.Finished)
        {
            yield return null;
        }
        var sprite = asset.Asset as Sprite;
        renderer.sprite = sprite;
    }
	
	/*
	 * メニュー項目に触れたときの処理です
	 */
	public override void TouchAction() {
		base.TouchAction();
		// Locked items ignore touches after the base handling.
		if (this.m_ButtonState == ItemState.LOCK) {
			return;
		}
		//タッチしたイベントのインスタンスを取得
		StageInformation _info = GameData.CurrentStage.stage;
		if (GameData.CurrentStage.hasEventPage) {
			//特殊イベントID → ステージスタートと同義
			int evnetid = _info.stageUID;
			//このイベントID・イベントリストの先頭(インデックス０はステージスタートの番号)なら、コラボページに移る
			CollaboBase eventinstance = SingletonScript<CollaboManagerScript>.Instance.GetEventInstance (evnetid.ToString());
			
			// Only the button at the event's SerialMenuIndex, on the stage whose UID equals
			// StageLabelId, opens the collabo layer.
			if (m_ButtonIdx - 1 == eventinstance.SerialMenuIndex && evnetid==eventinstance.StageLabelId) {
				// システムレイヤーステートをコラボレイヤーに遷移させる
				SingletonScript<LayerManagerScript>.Instance.SetNextLayer (LayerManagerScript.MainLayer.COLLABO);
				return;
			}
		}
		// ネットワークマネージャーのシーン遷移確認UIを表示させる
		SingletonScript<NetworkManagerScript>.Instance.ShowConnectView ();
		
		// 問題パート生成
		// システムレイヤーステートをゲームレイヤーに遷移させる
		StartCoroutine (SingletonScript<QuestionManagerScript> 
		                .Instance.CreateQuestionAsync (GameData.CurrentStage.stage.questions [m_ButtonIdx-1],()=>{
			// ネットワークマネージャーのシーン遷移確認UIを消す
			SingletonScript<NetworkManagerScript>.Instance.HideConnectView ();
			
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer (LayerManagerScript.MainLayer.GAME);
		}));
		
		
		return;
	}
	
	/*
	 * 破棄にします
	 */
	public override void Dispose () {
		base.Dispose ();
		Destroy (m_NumberText.gameObject);
		Destroy (m_ClearCountText.gameObject);
		m_NumberText = null;
		m_ClearCountText = null;

		// Each instantiated text is destroyed before the reference to its source asset is
		// released.
		m_NumberTextAsset = loadManager.ReleaseAssetRef(m_NumberTextAsset);
		m_ClearCountTextAsset = loadManager.ReleaseAssetRef(m_ClearCountTextAsset);

		this.m_ThumbSprite.sprite = null;
		// Stops any thumbnail wait still polling. It also stops a question-creation coroutine
		// started by TouchAction on this component, whose callback would then never run.
		StopAllCoroutines();
	}
}
