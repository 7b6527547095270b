/*
 * Drives a collaboration screen that links out to another app. Start loads the shared end popup,
 * writes a fixed message into it, hooks the close button, and moves one download button into the
 * popup above its text. InitTyarisouLayer, when run as a coroutine, fetches JSON text for the
 * title, the right and left text arrays and an error message, wires every button, and starts
 * CreateTopLogo to load and place a logo. Closing and failed loads go through the parent script,
 * which must be set through ParentScript beforehand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using jp.co.zenvelia.resman.res;

/// <summary>
/// チャリ走collabo画面（暫定）
/// </summary>
public class TyarisouLayer : MonoBehaviour {
	/// <summary>
	/// チャリ走ダウンロードリンク
	/// </summary>
	private const string TYARISOU_URL_STEP1 = "http://q.cdn.example/static/deeplink/charisodx/android/?step=1";
	private const string TYARISOU_URL_STEP2 = "http://q.cdn.example/static/deeplink/charisodx/android/?step=2";

	/// <summary>
	/// 新チャリ走ダウンロードリンク
	/// </summary>
	private const string TYARISOU_URL_OPEN = "http://q.cdn.example/static/deeplink/charisodx/android/";
	/// <summary>
	/// 表示テキストの格納されたJSONパス
	/// </summary>
	private const string TYARISOU_TEXT_JSON_PATH = @"http://q.cdn.example/static/event/3/info.json";

	private const string BASE_DIR = "Prefab/Collabo/";

	/// <summary>
	/// 親スクリプト
	/// </summary>
	protected jp.co.lanvivia.physics.collabo.CollaboBase m_ParentScript;

	/// <summary>
	/// タイトル
	/// </summary>
	public TextMesh m_Title;

	/// <summary>
	/// 右説明テキスト配列
	/// </summary>
	public TextMesh[] m_RightTexts;

	/// <summary>
	/// 左説明テキスト配列
	/// </summary>
	public TextMesh[] m_LeftTexts;

	/// <summary>
	/// Qアンロックボタン
	/// </summary>
	public ButtonScript m_QUnlockButton1;

	/// <summary>
	/// Qアンロックボタン（ステージ開放済み）
	/// </summary>
	public ButtonScript m_QUnlockButton2;

	/// <summary>
	/// 新チャリ走unlockボタン
	/// </summary>
	public ButtonScript m_TyariUnlockButton1;

	/// <summary>
	/// 新チャリ走unlockボタン（ステージ開放済み）
	/// </summary>
	public ButtonScript m_TyariUnlockButton2;

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public ButtonScript m_CloseButton;

	/// <summary>
	/// チュートリアル未クリア時のアラート
	/// </summary>
	private string m_ErrorMessage;

	private GameAsset m_EndPopupAsset = null;
	private AssetLoadManager loadManager = null;

	/// <summary>
	/// This is write-only; OnCloseButton, OnQUnlockButton2 and a failed JSON load all call into
	/// this parent, so it has to be assigned before those paths run.
	/// </summary>
	public jp.co.lanvivia.physics.collabo.CollaboBase ParentScript {
		set {
			m_ParentScript = value;
		}
	}

	private void Awake() {
		loadManager = AssetLoadManager.Instance;
	}

	// Use this for initialization
	private void Start () {
		string tmpText = "「新チャリ走DX」との\n コラボステージです。\n\n チャリ走のダウンロードは下のボタンから！";

		// The asset reference is kept so OnDestroy can release it.
		m_EndPopupAsset = loadManager.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.EndPopup));
		var endPopup = GameObject.Instantiate (m_EndPopupAsset.Asset as GameObject) as GameObject;

		var child = endPopup.transform.FindChild("Text");
		var endText = child.gameObject.GetComponent<TextMesh>();
		endText.text = tmpText;
		// The text draws at sorting order 52, below the button that is raised to 55 further down.
		endText.GetComponent<Renderer>().sortingOrder = 52;
		endText.fontSize = 55;
		endText.lineSpacing = 0.6f;
		// Parenting under this layer means the popup is destroyed along with it.
		endPopup.transform.parent = transform;

		m_CloseButton.Callback = OnCloseButton;

		m_TyariUnlockButton1.Callback = OnTyariUnlockButton1;
		// The button is reparented into the popup, so the position set below is relative to the
		// popup.
		m_TyariUnlockButton1.transform.parent = endPopup.transform;
		// 新チャリ走ダウンロードボタンの表示順序が低かったので上げる
		var buttonSR = m_TyariUnlockButton1.GetComponent<SpriteRenderer> ();
		buttonSR.sortingOrder = 55;
		buttonSR.transform.localPosition = new Vector3 (0f, -2.26f, 0f);
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	/// <returns>The tyarisou layer.</returns>
	private IEnumerator InitTyarisouLayer() {
		SingletonScript<NetworkManagerScript>.Instance.ShowConnectView();

		// JSON取得
		using(WWW _www = new WWW(TYARISOU_TEXT_JSON_PATH)) {
			yield return _www;
			// On a download error the connecting view is hidden and the parent removes the whole
			// layer, so nothing below runs.
			if(!string.IsNullOrEmpty(_www.error)) {
				SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
				m_ParentScript.DestroyCollaboLayer();
				yield break;
			}
			Dictionary<string, object> _json = Json.Deserialize(_www.text) as Dictionary<string, object>;
			m_Title.text = (string)_json["title"];

			// 右テキスト生成(5)
			List<object> _rights = _json["right"] as List<object>;
			// Entries are ordered by their numeric "index" before being written in turn to
			// m_RightTexts, so the array needs at least as many elements as the JSON list.
			_rights.Sort(
				(object a, object b)=>{
					var rA = a as Dictionary<string, object>;
					var rB = b as Dictionary<string, object>;
					return (int)((long)rA["index"] - (long)rB["index"]);
				}
			);
			int _cnt = 0;
			foreach(var _r in _rights) {
				var _tmp = _r as Dictionary<string, object>;
				m_RightTexts[_cnt].text = (string)_tmp["text"];
				_cnt++;
			}

			// 左テキスト生成(7)
			List<object> _lefts = _json["left"] as List<object>;
			_lefts.Sort(
				(object a, object b)=>{
					var lA = a as Dictionary<string, object>;
					var lB = b as Dictionary<string, object>;
					return (int)((long)lA["index"] - (long)lB["index"]);
				}
			);
			_cnt = 0;
			foreach(var _l in _lefts) {
				var _tmp = _l as Dictionary<string, object>;
				m_LeftTexts[_cnt].text = (string)_tmp["text"];
				_cnt++;
			}

			// OnQUnlockButton2 shows this message later when too few stages are cleared.
			m_ErrorMessage = (string)_json["errorMSG"];

			// 解放ボタン
			m_QUnlockButton1.Callback = OnQUnlockButton1;
			m_QUnlockButton2.Callback = OnQUnlockButton2;

			m_TyariUnlockButton1.Callback = OnTyariUnlockButton1;
			m_TyariUnlockButton2.Callback = OnTyariUnlockButton2;

			m_CloseButton.Callback = OnCloseButton;

			// The logo loads in its own coroutine, so the connecting view is hidden without
			// waiting for it.
			StartCoroutine(CreateTopLogo((string)_json["logoURL"]));
		}

		SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
		yield break;
	}

	/// <summary>
	/// Updates the every frame.
	/// </summary>
	private void Update () {

	}

	/// <summary>
	/// Creates the top LOGO.
	/// </summary>
	/// <returns>The top LOGO.</returns>
	/// <param name="_logoUrl">_logo URL.</param>
	private IEnumerator CreateTopLogo(string _logoUrl) {
		WWW _www = new WWW(_logoUrl);

		// Polls once per frame until the download finishes.
		while(!_www.isDone) {
			yield return null;
		}
		if(string.IsNullOrEmpty(_www.error)) {
			var _logo = new GameObject("LOGO");
			_logo.transform.parent = transform;
			Sprite _sprite = SingletonScript<CollaboManagerScript>.Instance.ConvertTexture2DtoSprite (_www.texture);
			var _sr = _logo.AddComponent<SpriteRenderer>();
			_sr.sprite = _sprite;
			// The collabo manager scales the texture toward a 371 by 90 target, and the logo is
			// then placed at local y 4.25.
			var _scale = SingletonScript<CollaboManagerScript>.Instance.ScaleSpritetoTargetSize(_www.texture, 371f, 90f);
			_logo.transform.localScale = _scale;
			_logo.transform.localPosition = new Vector3(0f, 4.25f, 0f);
		}
		else {
			Debug.Log ("*** " + _www.error);
		}
	}

	/// <summary>
	/// Qアンロックボタン1のコールバック関数
	/// </summary>
	private void OnQUnlockButton1() {
		Application.OpenURL(TYARISOU_URL_STEP1);
	}

	/// <summary>
	/// Qアンロックボタン2のコールバック関数
	/// </summary>
	private void OnQUnlockButton2() {
		// 解放済みチェック
		if(m_ParentScript.CollaboPageCleardNum() - 1 >= 7) {
			// This is reached when CollaboPageCleardNum() is 8 or more: 8 gives 7, which passes,
			// while 7 gives 6 and falls through to the dialog.
			Application.OpenURL(TYARISOU_URL_STEP2);
		}
		else {
			// Input is switched to the DialogButton layer so only the dialog responds, and the OK
			// handler hides the dialog and switches back to Button.
			SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("DialogButton");
			SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(m_ErrorMessage, 0f, "OK", () => {
				SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
				SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
			}, "DialogButton");
		}
	}

	/// <summary>
	/// 新チャリ走ダウンロードボタン1のコールバック
	/// </summary>
	private void OnTyariUnlockButton1() {
		Application.OpenURL(TYARISOU_URL_OPEN);
	}

	/// <summary>
	/// 新チャリ走ダウンロードボタン2のコールバック
	/// </summary>
	private void OnTyariUnlockButton2() {
		Application.OpenURL(TYARISOU_URL_OPEN);
	}

	private void OnCloseButton() {
		m_ParentScript.DestroyCollaboLayer ();
	}

	private void OnDestroy() {
		if(m_EndPopupAsset != null) {
			m_EndPopupAsset = loadManager.ReleaseAssetRef (m_EndPopupAsset);
		}
	}
}
