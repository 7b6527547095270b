/*
 * Drives the invite screen: it fetches how many unlock keys have been used and shows that count as
 * key icons, lays out three instruction texts, lets the player type a key on the touch keyboard
 * and send it, and shows a dialog for the server's reply. Button presses arrive through
 * ButtonFunction, and network replies come back through callbacks into SetUnlockInfo and
 * ResultUnlockKey. The keyboard is polled in Update until it reports done. The dialog stays up
 * until its own button destroys it and restores the normal button input layer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using jp.co.zenvelia.resman.res;

public class InviteLayerScript : LayerBaseScript
{
    /// <summary>
    /// Key icons indexed from zero; SetUnlockInfo hides the first count of them and shows the rest.
    /// </summary>
    public GameObject[] m_UnlockKeys = null;
    public GameObject m_AllUnloked = null;
    public TextMesh m_InviteCode = null;
    public GameObject m_InputArea = null;
    public GameObject m_InputTextObject = null;

    private GameObject m_DialogObject = null;
    private TextMesh m_Step1Text = null;
    private TextMesh m_Step2Text = null;
    private TextMesh m_Step3Text = null;
    /// <summary>
    /// Raw keyboard text; SetInputString shows it upper-cased, but INVITE_SEND posts this value as
    /// typed.
    /// </summary>
    private string m_InputString = null;
    private AssetLoadManager loadManager = null;
    private GameAsset m_Step1Asset = null;
    private GameAsset m_Step2Asset = null;
    private GameAsset m_Step3Asset = null;
    private GameAsset m_DialogObjectAsset = null;
    /// <summary>
    /// Non-null only while a keyboard session is open; Update polls it and SetInputString clears
    /// it.
    /// </summary>
    private TouchScreenKeyboard m_KeyBoard;


    protected override void Awake()
    {
        base.Awake();
        loadManager = AssetLoadManager.Instance;
    }


    protected override void Start()
    {
        base.Start();
    }


    protected override void Update()
    {
        base.Update();

        if (m_KeyBoard == null)
        {
            return;
        }

        // The text is copied only once, because SetInputString sets m_KeyBoard back to null and
        // the check above then returns early on later frames.
        if (m_KeyBoard.done)
        {
            m_InputString = m_KeyBoard.text;
            SetInputString();
        }
    }


    public override void Initialize()
    {
        base.Initialize();

        // A count of -1 leaves for stage select; any other count updates the key icons.
        // InitializeText is called after issuing the request, not inside this callback.
        SingletonScript<NetworkManagerScript>.Instance.GetCountUnlock((int _count) =>
        {
            if (_count == -1)
            {
                SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.STAGE_SELECT);
                return;
            }

            SetUnlockInfo(_count);
            return;
        });

        InitializeText();
    }


    void InitializeText()
    {

        // Three separate GetAsset calls for the same text object, each matched by one
        // ReleaseAssetRef in Dispose, so adding or removing a text means changing both places.
        m_Step1Asset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
        m_Step2Asset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));
        m_Step3Asset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ItemExplainTextObject));

        m_Step1Text = (Instantiate(m_Step1Asset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
        m_Step2Text = (Instantiate(m_Step2Asset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();
        m_Step3Text = (Instantiate(m_Step3Asset.Asset as GameObject) as GameObject).GetComponent<TextMesh>();

        m_Step1Text.transform.parent = transform;
        m_Step2Text.transform.parent = transform;
        m_Step3Text.transform.parent = transform;

        m_Step1Text.fontSize = 25;
        m_Step2Text.fontSize = 25;
        m_Step3Text.fontSize = 25;

        m_Step1Text.lineSpacing = 0.5f;
        m_Step2Text.lineSpacing = 0.5f;
        m_Step3Text.lineSpacing = 0.5f;

        m_Step1Text.anchor = TextAnchor.MiddleLeft;
        m_Step2Text.anchor = TextAnchor.MiddleLeft;
        m_Step3Text.anchor = TextAnchor.MiddleLeft;

        m_Step1Text.transform.localPosition = new Vector3(-4.3f, 2.32f, 0);
        m_Step2Text.transform.localPosition = new Vector3(-4.3f, -0.43f, 0);
        m_Step3Text.transform.localPosition = new Vector3(-4.3f, -1.53f, 0);

        m_Step1Text.GetComponent<Renderer>().enabled = true;
        m_Step2Text.GetComponent<Renderer>().enabled = true;
        m_Step3Text.GetComponent<Renderer>().enabled = true;

		m_Step1Text.text = OtherStringDataFactory.GetText("t6");
		m_Step2Text.text = OtherStringDataFactory.GetText("t7");
		m_Step3Text.text = OtherStringDataFactory.GetText("t8");
		
		// Once a key has been accepted the input area is hidden; otherwise the placeholder is
		// shown and both the stored and the displayed input are cleared.
		if (GameData.IsSubmitedKey) {
			m_InputArea.SetActive(false);
		} else {
			m_InputTextObject.SetActive(true);
			m_InputString = string.Empty;
			m_InviteCode.text = string.Empty;
		}
	}
	
	public void ButtonFunction(ButtonScript.ButtonLabel _label)
	{
		switch(_label)
		{
				
		case ButtonScript.ButtonLabel.INVITE_TWEET:
			
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
			
			StartCoroutine("InviteTweet");
			break;
			
		case ButtonScript.ButtonLabel.INVITE_FB:
			break;
			
		case ButtonScript.ButtonLabel.INVITE_INPUT:
			
			m_KeyBoard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
			
			break;
			
		case ButtonScript.ButtonLabel.INVITE_UNLOCK:
			break;
			
		case ButtonScript.ButtonLabel.INVITE_CLOSE:
			
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.STAGE_SELECT);
			
			break;

		case ButtonScript.ButtonLabel.INVITE_RESULT_DIALOG:

			// The black background is a child of the dialog, so this one Destroy removes both, and
			// the check layer goes back from the dialog button layer to normal buttons.
			Destroy(m_DialogObject);
			m_DialogObject = null;

			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
				
			if (GameData.IsSubmitedKey) {
				m_InputArea.SetActive(false);
				ButtonFunction(ButtonScript.ButtonLabel.INVITE_RELOAD);
			}

			break;

        case ButtonScript.ButtonLabel.INVITE_RELOAD:

            SingletonScript<NetworkManagerScript>.Instance.GetCountUnlock((int _count) =>
            {

                if (_count == -1)
                {
                    return;
                }

                SetUnlockInfo(_count);
                return;
            });

            break;

        case ButtonScript.ButtonLabel.INVITE_SEND:

            SingletonScript<NetworkManagerScript>.Instance.PostUnlockKey(m_InputString, (long _result) =>
            {
                ResultUnlockKey((int)_result);
            });

            break;
        }
	}

    private void ResultUnlockKey(int _resultCode)
    {
        if (_resultCode == -1)
        {
            return;
        }

        // A -1 result returned above with no dialog and no layer change; otherwise input moves to
        // the dialog button layer first, and every path below either opens a dialog or switches
        // back.
        SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("ConnectionDialogButton");

        string _image = string.Empty;

        Debug.Log("RESULT CODE : " + _resultCode);

        // For example, code 1 marks the key as submitted and shows the success image, while codes
        // 3 and 5 share the invalid image.
        switch (_resultCode)
        {
            case 1:
                GameData.IsSubmitedKey = true;
                _image = "connecting_youdidit.png";
                break;

            case 2:
                _image = "connecting_used.png";
                break;

            case 3:
                _image = "connecting_invalid.png";
                break;

            case 4:
                _image = "connecting_yours.png";
                break;

            case 5:
                _image = "connecting_invalid.png";
                break;

            default:
                Debug.Log("Unknown Result Code : " + _resultCode);
                break;
        }

        // An unknown code leaves _image empty; restoring the Button layer here keeps input from
        // staying on the dialog layer with no dialog on screen.
        if (!string.IsNullOrEmpty(_image))
        {
            CreateResultDialogPrefab(_image);
        }
        else
        {
            SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
        }
    }

    /// <summary>
    /// Picks the sprite by exact name match in SystemSprites; if none matches, Array.Find returns
    /// null and the renderer gets no sprite.
    /// </summary>
    private void CreateResultDialogPrefab(string _pngName)
    {
        m_DialogObjectAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.InputUnlockKeyResultDialog));
        m_DialogObject = Instantiate(m_DialogObjectAsset.Asset as GameObject) as GameObject;

        SpriteRenderer _renderer = m_DialogObject.GetComponent<SpriteRenderer>();
        Sprite _foundSprite = Array.Find(SingletonScript<UtilityManagerScript>.Instance.SystemSprites, (Sprite _sprite) =>
        {
            return _sprite.name.Equals(_pngName);
        });

        _renderer.sprite = _foundSprite;

        Transform _blackBG = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50, 0.9f);
        _blackBG.parent = m_DialogObject.transform;
    }


	private void InviteFacebook()
	{
	}


	/// <summary>
	/// Requests Twitter authorisation, then waits one frame per loop pass for access, giving up
	/// after 60 frames with input re-enabled and nothing posted.
	/// </summary>
	private IEnumerator InviteTweet()
	{
		SNSManager.OAuthRequest();
		
		int _timeout = 0;
		
		while (!SNSManager.IsAccessTwitter() && _timeout < 60) {
			yield return null;
			_timeout++;
		}
		
		if (_timeout >= 60) {
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
			yield break;
		}
		
        // The invite message for the current language has its {unlock_key} placeholder replaced
        // with this player's key before posting.
        SNSManager.PostTweet(StringData.TWITTER_INVITE_MSG[SingletonScript<UtilityManagerScript>.Instance.Language].Replace("{unlock_key}", GameData.UnlockKey), SingletonScript<UtilityManagerScript>.Instance.Language);
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}
	
	
	/// <summary>
	/// Same image mapping as ResultUnlockKey for codes 1 to 4, but it also refreshes the icons from
	/// _count and leaves IsSubmitedKey unchanged.
	/// </summary>
	private void OnUnlockKeyResult(int _result, string _consumeUserId, int _count)
	{
		SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("ConnectionDialogButton");
		
		string _image = string.Empty;
		
		switch (_result) {
		case 1:
			_image = "connecting_youdidit.png";
			break;
		case 2:
			_image = "connecting_used.png";
			break;
		case 3:
			_image = "connecting_invalid.png";
			break;
		case 4:
			_image = "connecting_yours.png";
			break;
		default:
			Debug.Log ("Unknown Result Code : " + _result);
			break;
		}
		
		if (!string.IsNullOrEmpty(_image)) {
			
			CreateResultDialogPrefab(_image);
			SetUnlockInfo (_count);
			
		} else {
			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
		}
	}
	
	
	private void SetUnlockInfo(int _count)
	{
		// Below the maximum, the first _count icons are hidden and the rest shown; for example,
		// with 3 icons and a count of 1, icon 0 is hidden and icons 1 and 2 are shown.
		int _max = this.m_UnlockKeys.Length;
		
		// At or above the maximum every icon is hidden, the all-unlocked marker is shown, and
		// SPECIAL1 is unlocked and saved at once.
		if (_count >= GameData.SNS_UNLOCK_KEY_MAX) {
			
			for (int i = 0; i < _max; ++i) {
				m_UnlockKeys[i].SetActive(false);
			}

			m_AllUnloked.SetActive(true);
			
			GameData.UnlockQuestion(GameData.QuestionKind.SPECIAL1);
			GameData.Save ();
			
			return;
		}
		
		m_AllUnloked.SetActive(false);
		
		for (int i = 0; i < _max; ++i) {
			if (i < _count) {
				this.m_UnlockKeys[i].SetActive(false);
			} else {
				this.m_UnlockKeys[i].SetActive(true);
			}
		}
	}


	private void SetInputString()
	{
		this.m_InputTextObject.SetActive(false);
		string _str = this.m_InputString.ToUpper();
		if(this.m_InviteCode != null) {
			this.m_InviteCode.text = _str;
		}
		m_KeyBoard = null;
	}

    public override void Dispose()
    {
        base.Dispose();
        // The three texts are destroyed and their asset references released. The dialog asset is
        // released only if a dialog was ever created.
        Destroy(m_Step1Text.gameObject);
        Destroy(m_Step2Text.gameObject);
        Destroy(m_Step3Text.gameObject);
        m_Step1Text = null;
        m_Step2Text = null;
        m_Step3Text = null;
        m_Step1Asset = loadManager.ReleaseAssetRef(m_Step1Asset);
        m_Step2Asset = loadManager.ReleaseAssetRef(m_Step2Asset);
        m_Step3Asset = loadManager.ReleaseAssetRef(m_Step3Asset);
        if (m_DialogObjectAsset != null) m_DialogObjectAsset = loadManager.ReleaseAssetRef(m_DialogObjectAsset);
    }
}
