/*
 * Unity component for an event's collaboration screen, driven by the CollaboBase that creates it.
 * Start hides the object and asks the server for stage info using the player's cleared question
 * IDs. A hidden event gets an end-message popup; otherwise the JSON reply fills the texts,
 * buttons, logo and banner. The player types a serial code with the on-screen keyboard and sends
 * it, and the server's status code decides which unlock method on the parent event runs after the
 * result dialog closes. List-item taps open an image popup, which any later touch closes in
 * Update.
 */
using UnityEngine;
using MiniJSON;
using jp.co.zenvelia.resman.res;
using System.Collections;
using System.Collections.Generic;
using jp.co.lanvivia.physics.collabo;

public class CollaboLayerBaseScript : MonoBehaviour {
	protected	const string	BASE_DIR		= "Prefab/Collabo/";
	public class ListItem
	{
		/// <summary>
		/// MiniJSON returns whole numbers as long, so each number is unboxed as long before
		/// narrowing to int; a missing key throws.
		/// </summary>
		public ListItem(Dictionary<string, object> _info)
		{
			Index				= (int)(long)_info["index"];
			ListNo				= (string)_info["no"];
			NeedNum				= (int)(long)_info["neednum"];
			NeedNumStr			= (string)_info["neednumstr"];
			ItemName			= (string)_info["itemname"];
			ImgUrl				= (string)_info["imgurl"];
			SerialCode			= (string)_info["serial"];
		}
		public bool CheckIndex(string _index)
		{
			// Compares through the string form of Index, because list callbacks pass the index as
			// a string.
			return Index.ToString()	== _index;
		}
		public int Index;
		public string ListNo;
		public int NeedNum;
		public string NeedNumStr;
		public string ItemName;
		public string ImgUrl;
		public string SerialCode;
	}

	protected CollaboBase m_ParentScript		= null;
	protected List<ListItem> m_ListItem			= new List<ListItem>();

	public TextMesh m_InputTextMesh;
	public ButtonScript m_InputButton;
	public ButtonScript m_SendButton;
	public ButtonScript m_CloseButton;
	protected string	m_NotAchievedString;
	protected GameObject m_ImagePopup			= null;

	protected	int			m_StatusCode;
	protected	int			m_UnlockNum;
	protected	int			m_UnlockSum;
	protected	GameObject	m_GetNewSerial		= null;

	protected TouchScreenKeyboard m_KeyBoard	= null;
	protected string		m_InputString		= string.Empty;
	protected AssetLoadManager m_AssetLoadManager;
	private GameAsset		m_EndPopupAsset		= null;
	private GameAsset		m_ImagePopupAsset	= null;

	public CollaboBase ParentScript
	{
		set	{	m_ParentScript = value;	}
	}
	void Awake () {
		m_AssetLoadManager	= AssetLoadManager.Instance;
	}
	// Use this for initialization
	protected virtual void Start () {
		this.gameObject.SetActive (false);
		m_AssetLoadManager					= AssetLoadManager.Instance;

		if (m_ParentScript.State == CollaboBase.EventState.HIDE)	{
			// For a hidden event, only the end popup and the close button are set up; the input
			// and send buttons get no callbacks.
			SingletonScript<NetworkManagerScript>.Instance.GetEventStageInfo(
				m_ParentScript.CollaboPageClearIds(), m_ParentScript.EventId,
				_result => {
					this.gameObject.SetActive (true);
					// An empty reply tears the layer down through the parent.
					if (string.IsNullOrEmpty(_result))	{
						//バックに戻る
						m_ParentScript.DestroyCollaboLayer();
					}	else	{
						Dictionary<string, object> dict	= Json.Deserialize(_result) as Dictionary<string, object>;
						string endMessage			= (string) dict["end_message_format"];
						m_EndPopupAsset				= m_AssetLoadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.EndPopup));
						GameObject endPopup			= Instantiate(m_EndPopupAsset.Asset as GameObject);
						Transform text				= endPopup.transform.FindChild("Text");
						TextMesh textMesh			= text.gameObject.GetComponent<TextMesh>();
						// The event name is placed inside corner brackets in front of the server's
						// end message.
						textMesh.text				= "「"+m_ParentScript.EventName+"」"+endMessage;
						textMesh.GetComponent<Renderer>().sortingOrder = 52;
						endPopup.transform.parent	= this.transform;
						m_CloseButton.Callback = OnCloseButton;
					}
					return;
				});
		}	else {
			SingletonScript<NetworkManagerScript>.Instance.GetEventStageInfo(
				m_ParentScript.CollaboPageClearIds(), m_ParentScript.EventId,
				_result => {
					Debug.Log("RESULT : "+_result);
					if (string.IsNullOrEmpty(_result))	{
						//バックに戻る
						m_ParentScript.DestroyCollaboLayer();
					}	else	{
						Initialize(_result);
					}
					return;
				});
		}
	}
	protected virtual void Update()
	{
		// Polls the keyboard each frame and takes its text once the player confirms.
		if (m_KeyBoard != null)	{
			if (m_KeyBoard.done) {
				m_InputString = m_KeyBoard.text;
				SetInputString();
			}
		}
		// Any touch while the image popup is open closes it. The string name matches how GetImage
		// was started, so a download still in progress is stopped as well. Input then returns to
		// the "Button" layer.
		if (m_ImagePopup != null && SingletonScript<InputManagerScript>.Instance.isDown)	{
			StopCoroutine("GetImage");
			m_ImagePopupAsset	= m_AssetLoadManager.ReleaseAssetRef(m_ImagePopupAsset);
			Destroy(m_ImagePopup);
			m_ImagePopup		= null;
			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
		}
	}
	protected virtual void Initialize(string _json)
	{
		this.gameObject.SetActive (true);

		Transform selfTrans				= this.transform;
		Dictionary<string, object> dict	= Json.Deserialize(_json) as Dictionary<string, object>;

		// The reply must contain "top", "bot", "limited", "icon_url" and "banner_url"; a missing
		// key throws.
		Dictionary<string, object> top = dict["top"] as Dictionary<string, object>;
		Transform serialText			= selfTrans.FindChild("SerialInputArea/Text");
		TextMesh serialTextMesh			= serialText.gameObject.GetComponent<TextMesh>();
		serialTextMesh.text				= (string) top["description"];

		Dictionary<string, object> bot	= dict["bot"] as Dictionary<string, object>;
		Transform getListText			= selfTrans.FindChild("CollaboSerialDrawArea/Text");
		TextMesh getListTextMesh		= getListText.gameObject.GetComponent<TextMesh>();
		getListTextMesh.text			= (string) bot["description"];

		// Marker text that list items carry as their serial when not yet earned;
		// OnListItemClickFunc compares against it.
		m_NotAchievedString				= (string) bot["notachieved"];
		CreateCollaboListItem(bot, selfTrans);

		m_InputTextMesh.text			= SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.TEXT_COLLABO_131);
		m_InputButton.Callback			= OnInputButton;
		m_SendButton.Callback			= OnSendButton;
		m_CloseButton.Callback			= OnCloseButton;

		Transform waitTextTrans			= selfTrans.FindChild("WaitText");
		TextMesh waitText				= waitTextTrans.gameObject.GetComponent<TextMesh>();
		waitText.text					= (string) dict["limited"];
		// Moves the text left from x = 7.75 by half its rendered width; a width of 3 gives x =
		// 6.25.
		float startX					= 7.75f - (waitText.GetComponent<Renderer>().bounds.size.x / 2f);
		Vector3 pos						= waitText.transform.localPosition;
		pos.x							= startX;
		waitText.transform.localPosition= pos;

		m_InputString					= string.Empty;
		StartCoroutine(CreateTopLogo((string) dict["icon_url"]));
		StartCoroutine(CreateBannerImage((string) dict["banner_url"], new Vector3(2.95f, 4.25f, 0f)));
	}
	protected virtual void CreateCollaboListItem(Dictionary<string, object> _bot, Transform _selfTrans)
	{
	}
	/// <summary>
	/// Waits one frame at a time until the download finishes. On error it only logs, so no logo
	/// appears.
	/// </summary>
	IEnumerator CreateTopLogo(string _logoUrl)
	{
		WWW www			= new WWW(_logoUrl);
		while (!www.isDone)	{
			yield return null;
		}
		if (string.IsNullOrEmpty(www.error))	{
			GameObject logo		= new GameObject("LOGO");
			logo.transform.parent = this.transform;
			Sprite sprite		= SingletonScript<CollaboManagerScript>.Instance.ConvertTexture2DtoSprite(www.texture);
			SpriteRenderer sr	= logo.AddComponent<SpriteRenderer>();
			sr.sprite			= sprite;
			// Scales the downloaded texture to a 371 × 90 target.
			Vector3 scale		= SingletonScript<CollaboManagerScript>.Instance.ScaleSpritetoTargetSize(www.texture, 371f, 90f);
			logo.transform.localScale = scale;
			logo.transform.localPosition=new Vector3(-4.15f, 4.25f, 0f);
		}	else	{
			Debug.Log ("*** "+www.error);
		}
	}
	IEnumerator CreateBannerImage(string _bannerUrl, Vector3 _bannerPos)
	{
		WWW www			= new WWW(_bannerUrl);
		while (!www.isDone)	{
			yield return null;
		}
		if (string.IsNullOrEmpty(www.error))	{
			GameObject banner		= new GameObject("BANNER");
			// The tag, the Button layer, the ButtonScript and the 2D collider together let the
			// banner receive taps through the input manager.
			banner.tag				= "button";
			int layer				= LayerMask.NameToLayer("Button");
			banner.layer			= layer;
			banner.transform.parent	= this.transform;
			Sprite sprite			= SingletonScript<CollaboManagerScript>.Instance.ConvertTexture2DtoSprite(www.texture);
			SpriteRenderer sr		= banner.AddComponent<SpriteRenderer>();
			sr.sprite				= sprite;
			sr.sortingOrder			= 1;
			Vector3 scale			= SingletonScript<CollaboManagerScript>.Instance.ScaleSpritetoTargetSize(www.texture, 600f, 60f);
			banner.transform.localScale = scale;
			banner.transform.localPosition=_bannerPos;
			ButtonScript bs			= banner.AddComponent<ButtonScript>();
			bs.m_ButtonLabel		= ButtonScript.ButtonLabel.EVENT_CALLBACK_FUNC;
			bs.Callback				= OnClickBanner;
			banner.AddComponent<BoxCollider2D>();
		}	else	{
			Debug.Log ("*** "+www.error);
		}
	}
	void OnSendButton()
	{
		// Restricts input to dialog buttons until the result dialog is closed.
		SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("DialogButton");
		SingletonScript<NetworkManagerScript>.Instance.ConsumeSerialCode(
			m_ParentScript.EventId, m_InputString,
			_result => {
				ResultConsumeSerialCode(_result);
				return;
			});
	}
	void ResultConsumeSerialCode(string _json)
	{
		string closeText	= SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.TEXT_COLLABO_130);
		// An empty reply shows a fixed message and unlocks nothing.
		if (string.IsNullOrEmpty(_json))	{
			string message	= SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.TEXT_COLLABO_129);
			SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(
				message, 0f, closeText,
				() => {
					SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
					SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
					return;
				}, "DialogButton");
		}	else	{
			Dictionary<string, object> dict = Json.Deserialize(_json) as Dictionary<string, object>;
			string message					= (string)dict["message"];
			// The status and counts are kept in fields because the unlock runs only after the
			// player closes the dialog.
			m_StatusCode					= (int)((long)dict["status_code"]);
			m_UnlockNum						= (int)((long)dict["unlockNum"]);
			m_UnlockSum						= (int)((long)dict["unlockSum"]);

			SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(
				message,0f, closeText,
				() => {
					SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
					SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
					UnlockEventQuestion();
					return;
				}, "DialogButton");
		}
	}
	void UnlockEventQuestion()
	{
		// Status 0 passes the unlock count as text to the parent's EventStageUnlock, and 10400002
		// opens m_UnlockSum questions in sequence. Every other code, listed or not, unlocks
		// nothing.
		switch (m_StatusCode)
		{
		case 0:			m_ParentScript.EventStageUnlock(m_UnlockNum.ToString());	break;
		case 10400001:	break;
		case 10400002:	m_ParentScript.CollaboQuestionUnlock(m_UnlockSum);			break;
		case 10400003:	break;
		}
	}
	protected virtual void OnClickBanner()
	{
	}
	void OnCloseButton()
	{
		m_ParentScript.DestroyCollaboLayer();
	}
	protected void OnListItemClickFunc(string _index)
	{
		// Only the first item with a matching index is handled, and items whose serial still
		// equals the not-achieved marker open no popup.
		foreach (ListItem item in m_ListItem) {
			if (item.CheckIndex(_index)) {
				if (item.SerialCode != m_NotAchievedString)	{
					SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("DialogButton");
					CreateImagePopupWindow(item.ImgUrl);
				}	else	{
					Debug.Log("*** "+m_NotAchievedString);
				}
				break;
			}
		}
	}
	void CreateImagePopupWindow(string _imgUrl)
	{
		// The loading indicator stays visible until CreatePopupImage hides it.
		m_ImagePopupAsset= m_AssetLoadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ImagePopup));
		m_ImagePopup	= Instantiate(m_ImagePopupAsset.Asset as GameObject);
		Transform load	= m_ImagePopup.transform.FindChild("IndicatorSmall");
		load.gameObject.SetActive(true);

		Transform blackBG	= SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(49, 0.9f);
		blackBG.parent	= m_ImagePopup.transform;
		// Started by name so Update can stop it with StopCoroutine("GetImage").
		StartCoroutine("GetImage", _imgUrl);
	}
	IEnumerator GetImage(string _imgUrl)
	{
		WWW www			= new WWW(_imgUrl);
		while (!www.isDone)	{
			yield return null;
		}
		if (string.IsNullOrEmpty(www.error))	{
			CreatePopupImage(www.texture);
		}	else	{
			// A failed download falls back to a bundled error image from streaming assets.
			www			= SingletonScript<UtilityManagerScript>.Instance.OpenFileFromStreamingAssets("collabo/Image_Error.png");
			while (!www.isDone)	{
				yield return null;
			}
			CreatePopupImage(www.texture);
		}
	}
	void CreatePopupImage(Texture2D _texture)
	{
		Transform load	= m_ImagePopup.transform.FindChild("IndicatorSmall");
		load.gameObject.SetActive(false);

		GameObject image		= new GameObject("IMAGE");
		image.transform.parent	= m_ImagePopup.transform;

		Sprite sprite	= SingletonScript<CollaboManagerScript>.Instance.ConvertTexture2DtoSprite(_texture);
		SpriteRenderer sr		= image.AddComponent<SpriteRenderer>();
		sr.sprite		= sprite;
		sr.sortingOrder = 52;

		// Fits the image to the popup window's size, then shrinks it to 93% of the width and 95%
		// of the height.
		PopupWindow pw			= m_ImagePopup.transform.FindChild("PopupWindow").gameObject.GetComponent<PopupWindow>();
		Vector3 scale = SingletonScript<CollaboManagerScript>.Instance.ScaleSpritetoTargetSize(_texture, pw.m_WindowWidth, pw.m_WindowHeight);
		scale.x			= scale.x * 0.93f;
		scale.y			= scale.y * 0.95f;
		image.transform.localScale	= scale;
	}
	void OnInputButton()
	{
		// キーボード開く
		m_KeyBoard	= TouchScreenKeyboard.Open(m_InputString);
		Debug.Log("*** OnInputButton ");
	}
	protected virtual void SetInputString()
	{
		// Keeps at most 12 characters; a 15-character entry keeps its first 12. Clearing the
		// keyboard afterwards stops Update from reading it again.
		if (m_InputString.Length > 12)	{
			m_InputString	= m_InputString.Substring (0, 12);
		}
		m_InputTextMesh.text	= m_InputString;
		m_KeyBoard				= null;
	}
	protected virtual void OnDestroy()
	{
		// Releases the end-popup asset only if the hidden-event branch loaded it; the image
		// popup's asset is released in Update.
		if (m_EndPopupAsset != null)	{
			m_EndPopupAsset	= m_AssetLoadManager.ReleaseAssetRef(m_EndPopupAsset);
		}
	}
}
