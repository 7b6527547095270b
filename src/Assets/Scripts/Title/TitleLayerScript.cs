/*
 * Title screen layer that plays the menu music, logs the screen view and handles the title
 * buttons. Pressing start asks InfomationManagerScript to show the notice popups; Update then
 * waits until that popup is gone and moves on to the stage-select layer once per Initialize.
 * Invite-code entry opens the touch keyboard and copies its text when done, and sending posts that
 * text to the server, whose numeric result selects a result dialog sprite. While a result dialog
 * is open, input checking switches to a dialog layer and is restored when the dialog is closed.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using jp.co.zenvelia.resman.res;

public class TitleLayerScript : LayerBaseScript
{
	const float NUMBER_OFS = 0.7f;
	const string INPUT_TEXT_1 = "invite_tap_here_text";

	Dictionary<string, string> LOGIN_ERROR_TITLE = new Dictionary<string, string>(){
		{"_e", "Facebook login error" },
		{"_j", "FBログインエラー"}
	};
	Dictionary<string, string> LOGIN_ERROR_FAILED = new Dictionary<string, string>(){
		{"_e", "Login failed" },
		{"_j", "ログインに失敗しました。"}
	};
	Dictionary<string, string> LOGIN_ERROR_CANCEL= new Dictionary<string, string>(){
		{"_e", "Login cancelled" },
		{"_j", "キャンセルしました。"}
	};

	private Vector3 INPUT_STRING_CENTER = new Vector3(-1.35f, 3.8f, 0.0f);
	public GameObject m_InputTextObject;
	
	Transform m_SelfTrans;
	GameObject m_FBDialog;
	bool m_Input = false;
	string m_InputString = string.Empty;
	public TextMesh m_InviteCodeInput;
	GameObject m_DialogObject;
	GoogleAnalyticsV4 googleAnalytics;

	/// <summary>
	/// 情報ポップアップ表示中
	/// </summary>
	bool m_InfomationPopupDraw = false;
	/// <summary>
	/// 次のレイヤーの処理をしてもよいかどうか
	/// </summary>
	bool m_NextLayer = false;
	AssetLoadManager loadManager;
	GameAsset m_InputUnlockKeyResultDialogAsset;
	GameAsset m_FacebookConnectAsset;
	TouchScreenKeyboard m_KeyBoard = null;

	protected override void Awake()
	{
		// 先に親クラスのAwakeを初期化したいので
		base.Awake();
		loadManager = AssetLoadManager.Instance;
	}

	public override void Dispose()
	{
		base.Dispose();
		// Each asset is released only if it was loaded, and the field receives whatever
		// ReleaseAssetRef returns.
		if (m_InputUnlockKeyResultDialogAsset != null) {
			m_InputUnlockKeyResultDialogAsset = loadManager.ReleaseAssetRef(m_InputUnlockKeyResultDialogAsset);
		}
		if (m_FacebookConnectAsset != null) {
			m_FacebookConnectAsset = loadManager.ReleaseAssetRef(m_FacebookConnectAsset);
		}
	}

	protected override void Start()
	{
		base.Start();

		// Requires an object named GAv4 carrying a GoogleAnalyticsV4 component in the scene;
		// otherwise Find returns null.
		GameObject googleAnalyticsObject = GameObject.Find("GAv4");
        googleAnalytics = googleAnalyticsObject.GetComponent<GoogleAnalyticsV4>();
        googleAnalytics.LogScreen("Title Layer");

		SingletonScript<SoundManagerScript>.Instance.BGMPlay(StageselectResourceManager.Instance.currentResource.menuBgm.Asset as AudioClip);
		m_SelfTrans = transform;
		m_InputString = string.Empty;
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		// 友達招待コード入力ボタンを隠す
		HideInputUnlockKey();

		// Resetting both flags lets the start sequence run again after the player returns to the
		// title.
		m_InfomationPopupDraw = false;
		m_NextLayer = false;
	}

	/// <summary>
	/// Inputボタン等、招待コード入力関連のものを非表示にする
	/// </summary>
	void HideInputUnlockKey()
	{
		GameObject[] _objects = GameObject.FindGameObjectsWithTag("button");
		foreach (GameObject obj in _objects)
		{
			if (obj.name == "Input" || obj.name == "Send")
			{
				obj.SetActive(false);
			}
		}
		if (m_InviteCodeInput != null)
		{
			m_InviteCodeInput.gameObject.SetActive (false);
		}
	}

	protected override void Update()
	{
		base.Update();
		// For example, with no notice URLs InfomationNotificationPopup returns without creating a
		// popup, so IsInfomationPopupDraw is already false and the next frame moves on. With URLs,
		// this waits until the popup sequence finishes. m_NextLayer keeps NextLayer from being
		// called again on later frames.
		if(m_InfomationPopupDraw && 
		   !SingletonScript<InfomationManagerScript>.Instance.IsInfomationPopupDraw && 
		   !m_NextLayer)
		{
			m_NextLayer = true;
			NextLayer();
		}
		if (m_KeyBoard == null)
		{
			return;
		}
		// Polling stops once SetInputString sets m_KeyBoard back to null.
		if (m_KeyBoard.done)
		{
			m_InputTextObject.gameObject.SetActive(false);
			m_InputString = m_KeyBoard.text;
			SetInputString();
		}
	}
	
	void CreateFBConnectDialog()
	{
		// Only one Facebook dialog exists at a time.
		if(m_FBDialog != null)
		{
			return;
		}
		Transform bg = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50, 0.9f);
		m_FacebookConnectAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.FacebookConnect));
		m_FBDialog = GameObject.Instantiate(m_FacebookConnectAsset.Asset as GameObject) as GameObject;
		// The black background is parented under the dialog, so destroying the dialog in NextLayer
		// removes it as well.
		bg.parent = m_FBDialog.transform;
		m_FBDialog.transform.parent = m_SelfTrans;
	}
	
	public void ButtonFunction(ButtonScript.ButtonLabel _label)
	{
		switch (_label)
		{
		case ButtonScript.ButtonLabel.TITLE_FB_CONNECT:
			break;
		case ButtonScript.ButtonLabel.TITLE_CLOSE:
			NextLayer();
			break;
		case ButtonScript.ButtonLabel.TITLE_INVITE_CODE:
			break;
		case ButtonScript.ButtonLabel.TITLE_CODE_INPUT:
			// Update polls this keyboard every frame until it reports done.
			m_KeyBoard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
			break;
		case ButtonScript.ButtonLabel.TITLE_CODE_SEND:
			// Posts m_InputString exactly as the keyboard returned it, because SetInputString
			// upper-cases only the displayed copy. The long result is narrowed to int for
			// ResultUnlockKey.
			SingletonScript<NetworkManagerScript>.Instance.PostUnlockKey(m_InputString, (long _result) => {
				ResultUnlockKey((int)_result);
			});
			break;
		case ButtonScript.ButtonLabel.TITLE_START:
			// Keeps repeated taps from starting the popup sequence twice.
			if(!m_InfomationPopupDraw)
			{
				m_InfomationPopupDraw = true;
				SingletonScript<InfomationManagerScript>.Instance.InfomationNotificationPopup();
			}
			break;
		case ButtonScript.ButtonLabel.TITLE_RESULT_DIALOG:
			// Restores the normal button checking that ResultUnlockKey switched to the dialog
			// layer.
			Destroy(m_DialogObject);
			m_DialogObject = null;
			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
			break;
		}
	}

	void ResultUnlockKey(int _resultCode)
	{
		// A result of -1 is ignored: no dialog appears and the input layer stays unchanged.
		if (_resultCode == -1)
		{
			return;
		}
		SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("ConnectionDialogButton");
		string _pngName = string.Empty;
		switch (_resultCode)
		{
			// 解除成功
			case 1:
				// On success the input controls are hidden and GameData.IsSubmitedKey is recorded.
				HideInputUnlockKey();
				GameData.IsSubmitedKey = true;
				_pngName = "connecting_youdidit.png";
				break;
			// 既に登録済みのコードなので解除済み
			case 2:
				_pngName = "connecting_used.png";
				break;
			// 無効な招待コード
			case 3:
				_pngName = "connecting_invalid.png";
				break;
			// 自身の招待コード
			case 4:
				_pngName = "connecting_yours.png";
				break;
			// 何故か自分を登録しようとしている場合…
			case 5:
				_pngName = "connecting_invalid.png";
				break;
			default:
				Debug.Log ("Unknown Result Code : " + _resultCode);
				break;
		}

		// An unknown code leaves _pngName empty, so no dialog appears and button checking is
		// restored at once.
		if (!string.IsNullOrEmpty(_pngName))
		{
			CreateResultDialogPrefab(_pngName);
		}
		else
		{
			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
		}
	}

	void CreateResultDialogPrefab(string _pngName)
	{
		m_InputUnlockKeyResultDialogAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.InputUnlockKeyResultDialog));
		m_DialogObject = GameObject.Instantiate(m_InputUnlockKeyResultDialogAsset.Asset as GameObject) as GameObject;

		SpriteRenderer _renderer = m_DialogObject.GetComponent<SpriteRenderer>();
		
		// Matches the exact name against the shared sprite array. Array.Find yields null when
		// nothing matches, which leaves the renderer without a sprite.
		Sprite _sprite = Array.Find(
			SingletonScript<UtilityManagerScript>.Instance.SystemSprites, 
			(Sprite _candidate) => 
			{
				return _candidate.name.Equals(_pngName);
			});
		
		_renderer.sprite = _sprite;
		
		Transform bg = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50, 0.9f);
		bg.parent = m_DialogObject.transform;
	}
	
	void NextLayer()
	{
		GameObject.Destroy (m_FBDialog);
		m_FBDialog = null;
		
		SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.STAGE_SELECT);
	}
	
	void PostFBUserId(Dictionary<string, object> _json)
	{
		SingletonScript<NetworkManagerScript>.Instance.PostRegisterFBUserId((string)_json["user_id"]);
	}

	/// <summary>
	/// キーボードから入力された文字を解析する
	/// </summary>
	void SetInputString()
	{
		// For example, typing "ab12" displays "AB12", while m_InputString keeps "ab12".
		string _string = m_InputString.ToUpper();
		if (m_InviteCodeInput != null)
		{
			m_InviteCodeInput.text = _string;
		}
		m_KeyBoard = null;
		m_InputTextObject.SetActive(false);
	}
}
