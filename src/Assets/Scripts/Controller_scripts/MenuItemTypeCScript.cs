/*
 * A menu item shows a question number, a solved-count label and a pressable overlay button, and
 * changes them by lock and clear state. Initialize builds the child objects: two text objects
 * instantiated from loaded assets, and a button object with a sprite renderer, a collider and a
 * ButtonScript whose label is chosen by name. SetButtonState swaps the overlay sprite and fills
 * both texts from the current stage's question list, indexed by m_ButtonIdx-1. TouchAction either
 * moves to the collabo layer or creates the question asynchronously and then moves to the game
 * layer. Dispose destroys the text objects and releases the asset references taken in Initialize.
 */
using UnityEngine;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.manager;
using jp.co.lanvivia.physics.collabo;

public class MenuItemTypeCScript : MenuItemBaseScript
{
	private const int NUMBER_ORDER = 2;
	 
	private FontGeneratorScript m_NumberGenerator;
	private SpriteRenderer		m_OverlaySprite;
	private GameObject			m_ButtonObject;
	private FontGeneratorScript m_CompletePeopleNum;
	private TextMesh			m_NumberText;
	private TextMesh			m_ComplatePeopleText;
    private jp.co.zenvelia.resman.res.GameAsset m_NumberTextAsset;
    private jp.co.zenvelia.resman.res.GameAsset m_ComplatePeopleTextAsset;
    private jp.co.zenvelia.resman.res.AssetLoadManager loadManager;
	
	/*
	 * 各パーツのオフセット:メニュー項目における問題番号
	 */
	private Vector3 NUMBER_OFS = new Vector3(-0.69f,0.39f,0f);

    protected override void Awake () 
    {
        base.Awake();
        // Initialize and Dispose both use loadManager, so Awake must run before either of them.
        loadManager = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
    }

	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update ();
	}
	
	/*
	 * このメニュー項目を初期化します
	 * 
	 * _state:初期化状態
	 * _idx:番号
	 * _parent:親オブジェクトのトランスフォーム
	 */
	public override void Initialize (ItemState _state,int _idx, Transform _parent) {
		base.Initialize (_state,_idx,_parent);
		
		
		// ----------------
		// 問題の問題番号の初期化
        Sprite[] sprites =  SingletonScript<UtilityManagerScript>.Instance.SystemSprites;

        // The asset reference is kept in a field so that Dispose can release it.
        m_NumberTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.MenuNumberObject));  
        m_NumberText = ((GameObject)Instantiate(m_NumberTextAsset.Asset)).GetComponent<TextMesh>();
        // Assigning Transform.parent keeps the world position, so this position is given in world
        // space.
        m_NumberText.transform.position = new Vector3(-1.1f,0.65f,-10f);
        // Order 2 draws the number above the overlay sprite at order 1. The solved-count text at
        // order 3 draws above both.
        m_NumberText.GetComponent<Renderer>().sortingOrder = 2;
        m_NumberText.gameObject.transform.parent = this.transform;

		// ボタンの初期化
		m_ButtonObject = new GameObject("ButtonObject");
		m_ButtonObject.tag = "button";
		
		int mask = LayerMask.NameToLayer("Button");
		m_ButtonObject.layer = mask;
		
		m_OverlaySprite = m_ButtonObject.AddComponent<SpriteRenderer>();
		// Array.Find returns null when no sprite has this name, which leaves the overlay empty.
		Sprite notOpenSprite =  System.Array.Find(
			sprites,
			(Sprite _sprite) => {
				return _sprite.name.Equals(NOT_OPEN_IMG_PATH);
			}
		);
		
		m_OverlaySprite.sprite = notOpenSprite;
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
		
		// The index is zero-padded to two digits, so _idx 3 gives "MENU_03". If no ButtonLabel
		// member has that name, m_ButtonLabel keeps its default value.
		string s_name = "MENU_{id}".Replace("{id}", string.Format("{0:D2}",_idx));
		ButtonScript.ButtonLabel[] enums = (ButtonScript.ButtonLabel[])System.Enum.GetValues(typeof(ButtonScript.ButtonLabel));
		for (int i = 0, m = enums.Length; i < m; i++) {
			if(enums[i].ToString()==s_name){
				script.m_ButtonLabel = enums[i];
				break;
			}
		}
		
		// 解答者数
		m_ComplatePeopleTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.SolvedNumberObject));
        m_ComplatePeopleText = ((GameObject)Instantiate(m_ComplatePeopleTextAsset.Asset)).GetComponent<TextMesh>();
        m_ComplatePeopleText.transform.position = new Vector3(1.05f,-0.28f,-10f);
        m_ComplatePeopleText.GetComponent<Renderer>().sortingOrder = 3;
        m_ComplatePeopleText.fontSize = 18;
        m_ComplatePeopleText.gameObject.transform.parent = this.transform;

		m_ButtonObject.transform.parent = this.m_SelfTrans;
		// MENU_ITEM_POS is indexed by _idx-1, so _idx is 1-based and 0 would be out of range.
		m_SelfTrans.position = MENU_ITEM_POS[_idx-1];
		m_SelfTrans.parent = _parent;
	}
	
	/*
	 * 表示されている状態を変更する関数です。
	 */
	public override void SetButtonState (ItemState _state,string _pageLabel) {
		base.SetButtonState (_state,_pageLabel);
        Sprite[] sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		Sprite sprite;
		// A locked item hides its number and drops the solved text to order 0, below the overlay
		// at order 1. It then returns before any text is filled in.
		if(_state==ItemState.LOCK){
			sprite = System.Array.Find(
				sprites,
				(Sprite _sprite) => {
					return _sprite.name.Equals(NOT_OPEN_IMG_PATH);
				}
			);
			m_OverlaySprite.sprite = sprite;
			m_NumberText.GetComponent<Renderer> ().enabled = false;
			m_ComplatePeopleText.GetComponent<Renderer> ().sortingOrder = 0;
			return;
		}else if(_state==ItemState.NOT_CLEAR){
			sprite = System.Array.Find(
				sprites,
				(Sprite _sprite) => {
					return _sprite.name.Equals(NOT_CLEAR_IMG_PATH);
				}
			);
			m_OverlaySprite.sprite = sprite;
			m_ComplatePeopleText.GetComponent<Renderer> ().sortingOrder = 3;
		}else if(_state==ItemState.CLEAR){
			// Clearing the sprite removes the overlay but keeps the button object and its
			// collider.
			m_OverlaySprite.sprite = null;
			m_ComplatePeopleText.GetComponent<Renderer> ().sortingOrder = 3;
		}
		
		QuestionInformation _info = 
			GameData.CurrentStage.stage.questions[m_ButtonIdx-1];
		
		// A displayedQuestionId of -1 blanks both texts. Otherwise questionUID is treated as
		// 1-based, so UID 5 reads StageSummary[4].
		if (_info.displayedQuestionId != -1) {
			int _questionIdx = (int)_info.questionUID-1;
			// 解答者数
			m_NumberText.GetComponent<Renderer> ().enabled = true;
			m_NumberText.text = string.Empty+(_info.displayedQuestionId);
			m_ComplatePeopleText.text = string.Empty + GameData.StageSummary[_questionIdx];
		}else{
			// The renderer is still enabled here, which undoes a hide left over from an earlier
			// LOCK state.
			m_NumberText.GetComponent<Renderer> ().enabled = true;
			m_NumberText.text = string.Empty;
			m_ComplatePeopleText.text = string.Empty;
		}
	}
	
	/*
	 * メニュー項目に触れたときの処理です
	 */
	public override void TouchAction() {
		base.TouchAction();
		
		// The base TouchAction runs even for locked items, and only the handling below is skipped.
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
			
			// The zero-based item index must equal SerialMenuIndex. For example, m_ButtonIdx 1
			// matches SerialMenuIndex 0. The returned instance is used without a null check.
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
			
			// This callback runs when CreateQuestionAsync invokes it. It hides the connect view
			// first and then switches to the game layer.
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer (LayerManagerScript.MainLayer.GAME);
		}));
		
		return;
	}
	
	/*
	 * 破棄にします
	 */
	public override void Dispose () {
		base.Dispose ();
		// The button object is not destroyed here.
		Destroy (m_NumberText.gameObject);
		Destroy (m_ComplatePeopleText.gameObject);
		m_NumberText = null;
		m_ComplatePeopleText = null;
        // ReleaseAssetRef's return value replaces the stored reference.
        m_NumberTextAsset = loadManager.ReleaseAssetRef(m_NumberTextAsset);
        m_ComplatePeopleTextAsset = loadManager.ReleaseAssetRef(m_ComplatePeopleTextAsset);
	}
}
