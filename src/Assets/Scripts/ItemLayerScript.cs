/*
 * Runs the item screen: Initialize hides the buy and free buttons of any question set already
 * unlocked and builds five explanation texts under the Special, Secret and layer roots. Buy and
 * restore buttons only disable input. The purchase and restore listeners then unlock SPECIAL1 or
 * SECRET1 by item id, save unless the result was an error, and re-enable input. Free buttons move
 * to the invite or balance layer, and close moves to options. Dispose destroys the texts and
 * releases their five asset references.
 */
using UnityEngine;
using jp.co.zenvelia.resman.res;

public class ItemLayerScript : LayerBaseScript
{
	private Transform m_SelfTrans = null;
	private TextMesh m_SpecialItemExplainText = null;
	private TextMesh m_SecretItemExplainText = null;
	private TextMesh m_SpecialSNSExplainText = null;
	private TextMesh m_SecretItemExplain2Text = null;
	private TextMesh m_ItemCautionText = null;

	private GameAsset m_SpecialItemExplainTextAsset = null;
	private GameAsset m_SecretItemExplainTextAsset = null;
	private GameAsset m_SpecialSNSExplainTextAsset = null;
	private GameAsset m_SecretItemExplain2TextAsset = null;
	private GameAsset m_ItemCautionTextAsset = null;
	private AssetLoadManager loadManager = null;

	private void Awake()
	{
		// Caches the transform for the child lookups in Initialize.
		this.m_SelfTrans = this.transform;

		loadManager = AssetLoadManager.Instance;
	}
	
	
	protected override void Start()
	{
		base.Start();
	}
    
	
	protected override void Update()
	{
		base.Update();
	}


	public override void Initialize ()
	{
		base.Initialize();

		// A question set that is already unlocked has both its buy and free buttons hidden; the
		// null checks skip a missing child instead of failing.
		if (GameData.CheckUnlockQuestion (GameData.QuestionKind.SPECIAL1)) {
			Transform _buyButton = m_SelfTrans.FindChild("Special/BuyButton");
			if(_buyButton != null) {
				_buyButton.gameObject.SetActive(false);
			}
			Transform _freeButton = m_SelfTrans.FindChild("Special/FreeButton");
			if(_freeButton != null) {
				_freeButton.gameObject.SetActive(false);
			}
		}
		
		if (GameData.CheckUnlockQuestion (GameData.QuestionKind.SECRET1)) {
			Transform _buyButton = m_SelfTrans.FindChild("Secret/BuyButton");
			if(_buyButton != null) {
				_buyButton.gameObject.SetActive(false);
			}
			Transform _freeButton = m_SelfTrans.FindChild("Secret/FreeButton");
			if(_freeButton != null) {
				_freeButton.gameObject.SetActive(false);
			}
		}

		InitExplainObject();
    }

	private void InitExplainObject()
	{
		Transform _specialRoot = this.transform.FindChild("Special");
		Transform _secretRoot = this.transform.FindChild("Secret");

		// Five separate GetAsset calls for the same text object, each matched by one
		// ReleaseAssetRef in Dispose.
		m_SpecialItemExplainTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
		m_SpecialSNSExplainTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
		m_SecretItemExplainTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
		m_SecretItemExplain2TextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
		m_ItemCautionTextAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));

		m_SpecialItemExplainText = (Instantiate(m_SpecialItemExplainTextAsset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
		m_SpecialSNSExplainText = (Instantiate(m_SpecialSNSExplainTextAsset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
		m_SecretItemExplainText = (Instantiate(m_SecretItemExplainTextAsset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
		m_SecretItemExplain2Text = (Instantiate(m_SecretItemExplain2TextAsset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
		m_ItemCautionText = (Instantiate(m_ItemCautionTextAsset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();

		// The explain texts are parented to their section roots so they move and hide with that
		// section; the caution text sits under the layer itself, centred near the bottom.
		m_SpecialItemExplainText.gameObject.transform.parent = _specialRoot;
		m_SpecialSNSExplainText.gameObject.transform.parent = _specialRoot;
		m_SecretItemExplainText.gameObject.transform.parent = _secretRoot;
		m_SecretItemExplain2Text.gameObject.transform.parent = _secretRoot;
		m_ItemCautionText.gameObject.transform.parent = this.transform;

		m_SpecialItemExplainText.transform.localPosition = new Vector3(-5.9f, 0.2f, 0);
		m_SpecialSNSExplainText.transform.localPosition = new Vector3(-5.9f, -0.18f, 0);
		m_SecretItemExplainText.transform.localPosition = new Vector3(-5.9f, 0.2f, 0);
		m_SecretItemExplain2Text.transform.localPosition = new Vector3(-5.9f, -0.18f, 0);
		m_ItemCautionText.transform.localPosition = new Vector3(0, -3.2f, 0);

		m_ItemCautionText.alignment = TextAlignment.Center;
		m_ItemCautionText.anchor = TextAnchor.MiddleCenter;
		m_ItemCautionText.fontSize = 20;

		m_SpecialItemExplainText.text = OtherStringDataFactory.GetText("t1");
		m_SpecialItemExplainText.lineSpacing = 0.4f;
		m_SpecialSNSExplainText.text = OtherStringDataFactory.GetText("t2");
		m_SecretItemExplainText.text = OtherStringDataFactory.GetText("t3");
		m_SecretItemExplainText.lineSpacing = 0.4f;
		m_SecretItemExplain2Text.text = OtherStringDataFactory.GetText("t4");
		m_ItemCautionText.text = OtherStringDataFactory.GetText("t5");

		m_SpecialItemExplainText.GetComponent<Renderer>().enabled = true;
		m_SecretItemExplainText.GetComponent<Renderer>().enabled = true;
		// The SNS-related texts are hidden in review mode.
		m_SpecialSNSExplainText.GetComponent<Renderer>().enabled = !GameData.IsReviewMode;
		m_SecretItemExplain2Text.GetComponent<Renderer>().enabled = !GameData.IsReviewMode;
	}
	
	
	public void ButtonFunction(ButtonScript.ButtonLabel _label)
	{
		switch (_label) {	
		
		// Buy only locks input here; FinishPurchase releases it when a listener reports back.
		case ButtonScript.ButtonLabel.ITEM_BUY1:
			
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
			
			break;
			
		// The free route for the first item leads to the invite layer, and the route for the
		// second leads to the balance layer.
		case ButtonScript.ButtonLabel.ITEM_FREE1:
			
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.INVITE);
			
			break;
			
		case ButtonScript.ButtonLabel.ITEM_BUY2:
			
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
			
			break;
			
		case ButtonScript.ButtonLabel.ITEM_FREE2:
			
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.BALANCE);
			
			break;
			
		case ButtonScript.ButtonLabel.ITEM_RESTORE:
			
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
			break;
			
		case ButtonScript.ButtonLabel.ITEM_CLOSE:
			
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.OPTION);
			
			break;
		}
	}
	
	
	/// <summary>
	/// ITEM1 unlocks SPECIAL1 and ITEM2 unlocks SECRET1; any other id, including ITEM_ERROR,
	/// changes nothing.
	/// </summary>
	private void ReceivePurchaseItem(PurchaseManager.ItemID id)
	{
		switch (id) {
		case PurchaseManager.ItemID.ITEM1:
			OnFinishBuyItem0 ();
			break;
		
		case PurchaseManager.ItemID.ITEM2:
			OnFinishBuyItem1 ();
			break;
		}
	}
	
	
	/// <summary>
	/// Unlocks by id, then saves unless the id is ITEM_ERROR, and re-enables input in both cases.
	/// </summary>
	public void OnPurchaseFinishListener(PurchaseManager.ItemID id)
	{
		ReceivePurchaseItem (id);
		FinishPurchase(id == PurchaseManager.ItemID.ITEM_ERROR);
	}
	
	
	/// <summary>
	/// Each restored id goes through the single-purchase path, so each one saves and re-enables
	/// input; a last FinishPurchase then depends on the first id. For ids ITEM1 and ITEM2, SPECIAL1
	/// and SECRET1 are unlocked and data is saved three times.
	/// </summary>
	public void OnRestoreFinishListener(PurchaseManager.ItemID[] ids)
	{
		foreach (PurchaseManager.ItemID id in ids) {
			OnPurchaseFinishListener(id);
		}
		FinishPurchase(ids[0] == PurchaseManager.ItemID.ITEM_ERROR);
	}
	
	
	public void OnFinishBuyItem0()
	{
		GameData.UnlockQuestion(GameData.QuestionKind.SPECIAL1);
	}
	
	
	public void OnFinishBuyItem1()
	{
		GameData.UnlockQuestion(GameData.QuestionKind.SECRET1);
	}
	
	
	public void OnGameDataFlush()
	{
		GameData.Save();
	}
	
	
	/// <summary>
	/// Saving is skipped on error, but input is re-enabled either way so the screen does not stay
	/// locked.
	/// </summary>
	private void FinishPurchase(bool isError)
	{
		if (!isError) {
			GameData.Save();
		}
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}

	/// <summary>
	/// Destroys the five texts, then releases the asset references taken in InitExplainObject.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();

		Destroy (m_SpecialItemExplainText.gameObject);
		Destroy (m_SecretItemExplainText.gameObject);
		Destroy (m_SpecialSNSExplainText.gameObject);
		Destroy (m_SecretItemExplain2Text.gameObject);
		Destroy (m_ItemCautionText.gameObject);

		m_SpecialItemExplainText = null;
		m_SecretItemExplainText = null;
		m_SpecialSNSExplainText = null;
		m_SecretItemExplain2Text = null;
		m_ItemCautionText = null;

		m_SpecialItemExplainTextAsset = loadManager.ReleaseAssetRef (m_SpecialItemExplainTextAsset);
		m_SecretItemExplainTextAsset = loadManager.ReleaseAssetRef (m_SecretItemExplainTextAsset);
		m_SpecialSNSExplainTextAsset = loadManager.ReleaseAssetRef (m_SpecialSNSExplainTextAsset);
		m_SecretItemExplain2TextAsset = loadManager.ReleaseAssetRef (m_SecretItemExplain2TextAsset);
		m_ItemCautionTextAsset = loadManager.ReleaseAssetRef (m_ItemCautionTextAsset);
	}
}
