using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;

public class OptionLayerScript : LayerBaseScript
{
	private string m_InputString	= string.Empty;

	// 課金リンクURL
	private const string CATALOG_LINK_URL = "http://catalog.vendor.example";
	// Webコンテンツリンク
	private const string OFFICIAL_LINK_URL = "http://www.vendor.example/contents/q/";
	private const string OFFICIAL_LINK_REVIEW_URL = "http://www.vendor.example/contents/q/index_latest.html";
	private const string LARGE_FONT_START = "<size=250>";
	private const string LARGE_FONT_END = "</size>";
	private const string COLOR_RED_START = "<color=\"red\">";
	private const string COLOR_END = "</color>";

	private int[] pageIndexArray = new int[] { 0, 1, 2, 3, 4, 5 };
	private int[] reviewArray = new int[] { 0, 1, 2, 3 };

	// ダイアログ
	private Transform m_DialogRoot		= null;
	private GameObject m_Dialog 		= null;
	// 注意書きページめくり
	private const int TIMEOUT			= 5;
	private TextMesh m_CautionDialogMesh	= null;
	private TextMesh m_CautionDialogPageMesh	= null;
	// 背景
	private Transform m_DialogBG		= null;
	// ステータス
	private State m_Status			= State.IDLE;
	// Webから取得するIDを入れておく
	private string m_TransferId		= null;
	// 注意書きのページ
	private int m_NowCautionPage	= 0;
	// 注意書きの最大ページ
	private int m_MaxCautionPage	= 0;
	// エラー時にはリトライする
	private int m_Timeout		= 0;
	// 作成完了画面での入力文字
	private TextMesh	m_InputTextMesh	= null;
	// セッションキー
	private string m_SessionKey		= null;

	AssetLoadManager loadManager;
	// データ移行につかうアセットローダー
	private GameAsset m_TransferEnterIdDialogAsset		= null;
	private GameAsset m_TransferCautionDialogAsset		= null;
	private GameAsset m_TransferCheckDialogAsset		= null;
	private GameAsset m_TransferPublishResultDialogAsset	= null;

	private TouchScreenKeyboard m_KeyBoard		= null;
	private Transform m_SelfTrans				= null;
	private GameObject m_Niconama				= null;
	
	private enum State
	{
		IDLE,
		RETRY_ISSUE_ID,
		RETRY_ISSUE_ID_END,
		RETRY_SAVE_TRANSFER_START,
		RETRY_SAVE_TRANSFER_END,
		ISSUE_TIMEOUT,
		UNKNOWN
	}

	public static bool applipromotionEnable {
		set {
			GameObject g = GameObject.Find("Applipromotion");
			g.GetComponent<SpriteRenderer>().enabled = value;
		}
	}

	protected override void Start()
	{	
		base.Start ();
		m_SelfTrans = this.transform;

		// ニコ生ボタン
		Transform niconicoTrans = transform.FindChild("niconico");
		if (niconicoTrans != null)
		{
			niconicoTrans.gameObject.SetActive(false);
		}
	}

	protected override void Update()
	{	
		base.Update ();
		
		if (m_KeyBoard != null)
		{
			if (m_KeyBoard.done)
			{
				m_InputString = m_KeyBoard.text;
				SetInputString();
			}
		}

		switch (m_Status)
		{
		// 処理待ち
		case State.IDLE:
			break;
		// ダウンロードIDのリトライ
		case State.RETRY_ISSUE_ID:
			if (CheckTimeout() == false)
			{
				NetworkManagerScript.Instance.GetCountUnlock ( 
					(int _result) => {
						NetworkManagerScript.Instance.SavedataTransferIdPublish(_result, OnSavedataTransferIdPublish);
					});
			}
			break;
		// ダウンロードID発行後のリトライ
		case State.RETRY_ISSUE_ID_END:
			if (CheckTimeout() == false)
			{
				NetworkManagerScript.Instance.SavedataTransferReceivedCode(m_TransferId, OnSavedataTransferRecievedCode);
			}
			break;
		// セーブデータ移行：ダウンロード開始のリトライ
		case State.RETRY_SAVE_TRANSFER_START:
			if (CheckTimeout() == false)
			{
				NetworkManagerScript.Instance.SavedataTransferStart(m_InputString, OnSavedataTransferStart);	
			}
			break;
		// セーブデータ移行 終了宣言のリトライ
		case State.RETRY_SAVE_TRANSFER_END:
			if (CheckTimeout() == false)
			{
				NetworkManagerScript.Instance.SavedataTransferEnd(m_InputString, m_SessionKey, OnSavedataTransferEnd);
			}
			break;
		// タイムアウト
		case State.ISSUE_TIMEOUT:
		{
			string text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE_OK);
			m_Status = State.IDLE;
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE), 0, text, 
				() => {
					UtilityManagerScript.Instance.HideCommonDialog();
					m_Timeout = 0;
					m_Dialog.SetActive(true);
				}, "DialogButton", -1);
			break;
		}
		}
	}

	//============================================================
	// リトライ
	//============================================================
	private bool CheckTimeout()
	{
		m_Timeout++;
		if (m_Timeout >= TIMEOUT)
		{
			m_Status = State.ISSUE_TIMEOUT;
			NetworkManagerScript.Instance.HideConnectAll ();
			return true;
		}
		m_Status = State.IDLE;
		return false;
	}

	//============================================================
	// 再初期化
	//============================================================
	public override void Initialize()
	{
		base.Initialize();
		m_TransferId = string.Empty;
	}

	//============================================================
	// 機能ごとにして欲しい関数
	//============================================================
	public void ButtonFunction(ButtonScript.ButtonLabel _label)
	{
		switch (_label)
		{
		case ButtonScript.ButtonLabel.OPT_RESTORE:
			InputManagerScript.Instance.ChangeInvalidMode(true);
			PurchaseManager.RestoreRequest(this.gameObject.name);
			break;
		case ButtonScript.ButtonLabel.OPT_OFFICIAL_LINK:
			if (GameData.IsReviewMode)
			{
				Application.OpenURL(OFFICIAL_LINK_REVIEW_URL);
			}
			else
			{
				Application.OpenURL(OFFICIAL_LINK_URL);
			}
			break;
		case ButtonScript.ButtonLabel.OPT_SOUND:
			SoundManagerScript.Instance.ChangeMuteSound();
			break;
		case ButtonScript.ButtonLabel.OPT_LANVIVIA_GAME:
			if (GameData.IsReviewMode)
			{
				Application.OpenURL(OFFICIAL_LINK_REVIEW_URL);
			}
			else
			{
				Application.OpenURL(OFFICIAL_LINK_URL);
			}
			break;
		case ButtonScript.ButtonLabel.OPT_FOLLOW:
			if (UtilityManagerScript.Instance.IsEnglish)
			{
				Application.OpenURL("https://twitter.com/ExampleGameEn");
			}
			else
			{
				Application.OpenURL("https://twitter.com/ExampleGameJa");
			}
			break;
		case ButtonScript.ButtonLabel.OPT_CLOSE:
			// 前のレイヤーに戻る
			LayerManagerScript.Instance.ChangePrevLayer();
			break;
		case ButtonScript.ButtonLabel.OPT_ITEM:
			// アイテム画面へ
			LayerManagerScript.Instance.SetNextLayer( LayerManagerScript.MainLayer.ITEM);
			break;
		case ButtonScript.ButtonLabel.OPT_AP:
			break;
		case ButtonScript.ButtonLabel.OPT_SAVE_MIGRATION:
			// セーブデータ移行(注意書き画面)
			InputManagerScript.Instance.ChangeCheckLayer( "DialogButton");
			CreateTransferCautionDialog();
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_BACK:
			// 戻る
			m_NowCautionPage--;
			if (m_NowCautionPage < 0)
			{
				m_NowCautionPage = (pageIndexArray.Length - 1);
			}
			SetString(m_NowCautionPage);
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_NEXT:
			// 進む
			m_NowCautionPage++;
			if (m_NowCautionPage >= pageIndexArray.Length)
			{
				m_NowCautionPage = 0;
			}
			SetString(m_NowCautionPage);
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_CLOSE:
			// ダイアログを閉じる
			GameObject.Destroy(m_DialogRoot.gameObject);
			m_DialogRoot = null;
			InputManagerScript.Instance.ChangeCheckLayer("Button");
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_ID_PUBLISH:
			// ダウンロードIDの発行
			GameObject.Destroy(m_Dialog.gameObject);
			m_Dialog = null;
			CreateTransferCheckDialog();
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_CHECK_YES:
			// 本人確認
			GameObject.Destroy(m_Dialog.gameObject);
			m_Dialog = null;
			NetworkManagerScript.Instance.GetCountUnlock (
				(int _result) => {
					Debug.Log("!!!!!!! _Unlock : " + _result);
					if (_result != -1)
					{
						NetworkManagerScript.Instance.SavedataTransferIdPublish(_result, OnSavedataTransferIdPublish);
					}
					else
					{
						CreateTransferCautionDialog();
					}
				});
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_CHECK_NO:
			// 本人確認ダイアログ閉じる
			GameObject.Destroy(m_Dialog.gameObject);
			m_Dialog = null;
			CreateTransferCautionDialog();
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_ID_RESULT:
			// 結果画像
			GameObject.Destroy(m_DialogRoot.gameObject);
			m_DialogRoot = null;
			InputManagerScript.Instance.ChangeCheckLayer("Button");
			LayerManagerScript.Instance.SetNextLayer( LayerManagerScript.MainLayer.INIT);
			break;
		case ButtonScript.ButtonLabel.OPT_TRANSFER_ENTER_ID:
			// ダウンロードIDを入力する
			GameObject.Destroy(m_Dialog.gameObject);
			m_Dialog = null;
			CreateSavedataMigrationDialog();
			break;
		case ButtonScript.ButtonLabel.OPT_MIGRATION_CODE_INPUT:
			// ID入力
			m_KeyBoard = TouchScreenKeyboard.Open(m_InputString, TouchScreenKeyboardType.Default);
			break;
		case ButtonScript.ButtonLabel.OPT_MIGRATION_CODE_SEND:
			// ダウンロード
			m_Dialog.SetActive(false);
			NetworkManagerScript.Instance.SavedataTransferStart(m_InputString, OnSavedataTransferStart);
			break;
		case ButtonScript.ButtonLabel.OPT_MIGRATION_DIALOG_CLOSE:
			// ダイアログを閉じる
			GameObject.Destroy(m_Dialog.gameObject);
			m_Dialog = null;
			CreateTransferCautionDialog();
			break;
		//========================================================
		// フィードバック送信
		//========================================================
		case ButtonScript.ButtonLabel.OPT_SEND_FEEDBACK:
		{
			string platform = "";
#if UNITY_ANDROID
			platform = "google";
#elif UNITY_IPHONE
			platform = "apple";
#endif
			string appendMessage = "以下の文章は消さずに送信して下さい";
			appendMessage += System.Environment.NewLine;
			appendMessage += "UserID : ";
			appendMessage += GameData.UserID;
			appendMessage += System.Environment.NewLine;
			appendMessage += "App Version : ";
			appendMessage += UtilityPlugin.GetApplicationVersionName();
			appendMessage += System.Environment.NewLine;
			appendMessage += "Platform : ";
			appendMessage += platform;

			SNSManager.SendFeedback("[Q] 問い合わせ", "support@vendor.example", appendMessage);
			break;
		}
		//========================================================
		// ニコ生ボタン
		//========================================================
		case ButtonScript.ButtonLabel.OPT_NICONAMA:
		{
			NicoLiveManagerScript.OnNicoNicoButton(this.transform);
			break;
		}
		//========================================================
		// アセットバンドルの削除
		//========================================================
		case ButtonScript.ButtonLabel.OPT_ASSETBUNDLE_DELETE:
		{
			OnAssetBundleDelete();
			break;
		}
		}
	}

	//=========================================
	// アセットバンドルの削除
	//=========================================
	private void OnAssetBundleDelete()
	{
		string deleteConfirmText = SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.ASSETBUNDLE_DELETE);
		InputManagerScript.Instance.ChangeCheckLayer ("COMMON_DIALOG_LAYER");
		SingletonScript<UtilityManagerScript>.Instance.CreateCommonDialogCanvas(
			deleteConfirmText, 
			"YES", 
			new UnityEngine.Events.UnityAction(AssetBundleDeleteExec), 
			"NO", 
			delegate{
				InputManagerScript.Instance.ChangeCheckLayer("Button");
			}, 20, false);
	}

	//=========================================
	// アセットバンドルの削除を実行
	//=========================================
	private void AssetBundleDeleteExec()
	{
		string path = AssetUtil.GetDownloadedAssetPath (null);
		if (System.IO.Directory.Exists (path))
		{
			System.IO.Directory.Delete (path, true);
		}
		Application.Quit ();
	}

	//============================================================
	// 課金終了
	//============================================================
	private void OnPurchaseFinished(string _sku)
	{
		InputManagerScript.Instance.ChangeInvalidMode(false);
	}
	//============================================================
	// 課金失敗
	//============================================================
	private void OnPurchaseFailed()
	{
		InputManagerScript.Instance.ChangeInvalidMode(false);
	}
	//============================================================
	// リストア終了
	//============================================================
	private void OnPurchaseRestored(string _result)
	{
		InputManagerScript.Instance.ChangeInvalidMode(false);
		if (string.IsNullOrEmpty(_result) == false)
		{
			string[] results = _result.Split(',');
			foreach (string v in results)
			{
				jp.co.lanvivia.physics.shop.ExecutorFactory.create(v).Exec ();
			}
		}
	}

	//============================================================
	// リストア失敗
	//============================================================
	private void OnPurchaseRestoreFailed()
	{
		InputManagerScript.Instance.ChangeInvalidMode(false);
	}
	
	//============================================================
	// 移行（作成完了）ダイアログを作成
	//============================================================
	private void CreateSavedataMigrationDialog()
	{
		if (m_Dialog != null)
		{
			return;
		}

		// ダイアログを生成する
		m_TransferEnterIdDialogAsset	= loadManager.GetAsset 
			(SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TransferEnterIdDialog));
		m_Dialog	= GameObject.Instantiate( m_TransferEnterIdDialogAsset.Asset as GameObject) as GameObject;
		// プレートにつける
		m_Dialog.transform.parent = m_DialogRoot;

		// 文章
		Transform textTrans	= m_Dialog.transform.FindChild("dialogText");
		TextMesh textMesh	= textTrans.gameObject.GetComponent<TextMesh>();
		textMesh.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.OPT_TOOLTIP);
		textTrans.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		// 入力文
		textTrans = m_Dialog.transform.FindChild("Input/InputText");
		m_InputTextMesh = textTrans.gameObject.GetComponent<TextMesh>();
		m_InputTextMesh.text = SystemLanguageManager.GetText(31);
		m_InputTextMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
	}

	//============================================================
	// 本人証明ダイアログを生成
	//============================================================
	private void CreateTransferCheckDialog()
	{
		// ダイアログを生成する
		m_TransferCheckDialogAsset	= loadManager.GetAsset 
			(SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TransferCheckDialog));
		m_Dialog	= GameObject.Instantiate( m_TransferCheckDialogAsset.Asset as GameObject) as GameObject;
		// プレートにつける
		m_Dialog.transform.parent = m_DialogRoot;

		Transform textRootTrans = m_Dialog.transform.FindChild("root");
		Transform iconTrans 	= m_Dialog.transform.FindChild("root/icon");
		TextMesh textMesh		= m_Dialog.transform.FindChild("root/text").gameObject.GetComponent<TextMesh>();
		
		if (SystemLanguageManager.GetDeviceLanguage() == "ja_JP")
		{
			textMesh.text = SavedataTransferCaution.GetInstance().CautionText["88"][0].String["ja"];
		}
		else
		{
			textMesh.text = SavedataTransferCaution.GetInstance().CautionText["88"][0].String["en"];
		}

		textMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		
		float halfX = textMesh.GetComponent<Renderer>().bounds.size.x / 2.0f;
		Vector3 pos = iconTrans.localPosition;
		pos.x = halfX + 1.2f;
		iconTrans.localPosition -= pos;
		
		Vector3 rootpos = textRootTrans.localPosition;
		rootpos.x = 1.0f;
		textRootTrans.localPosition = rootpos;
	}
	

	//============================================================
	// 移行IDを発行したダイアログを作成
	//============================================================
	private void CreatePublishResultDialog(string _transferId)
	{
		// ダイアログを生成する
		m_TransferPublishResultDialogAsset	= loadManager.GetAsset 
			(SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TransferPublishResultDialog));
		m_Dialog	= GameObject.Instantiate( m_TransferPublishResultDialogAsset.Asset as GameObject) as GameObject;
		// プレートにつける
		m_Dialog.transform.parent = m_DialogRoot;

		// テキスト
		Transform textTrans = m_Dialog.transform.FindChild("ResultText");
		TextMesh textMesh		= textTrans.gameObject.GetComponent<TextMesh>();
		textMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		textMesh.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.OPT_PUBLISH_RESULT);
		textMesh.text += "\n\n";
		textMesh.text += LARGE_FONT_START + _transferId + LARGE_FONT_END;
		
		// テキスト
		textTrans = m_Dialog.transform.FindChild("CautionText");
		textMesh		= textTrans.gameObject.GetComponent<TextMesh>();
		textMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		textMesh.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.OPT_PUBLISH_RESULT_CAUTION1);
		textMesh.text += "\n";
		textMesh.text += SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.OPT_PUBLISH_RESULT_CAUTION2);
	}

	//============================================================
	// セーブデータ移行：通信開始コールバック
	//============================================================
	private void OnSavedataTransferStart(string _serverCode, string _json, string _md5, int _statusCode, string _sessionKey)
	{
		if(string.IsNullOrEmpty(_serverCode) && string.IsNullOrEmpty(_json) && _statusCode < 0 && string.IsNullOrEmpty(_sessionKey))
		{
			m_Dialog.SetActive(true);
			return;
		}
		
		string okLabel = SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE_OK);

		switch (_serverCode)
		{
		case "200":
		case "202":
			m_SessionKey = _sessionKey;

			InputManagerScript.Instance.ChangeInvalidMode(true);
			// セーブデータ移行
			SaveData.TransferResultStatus _transferResult = SaveData.GetInstance().TransferSaveData(_json, _md5);
			Debug.Log("*** SaveData TransferResultStatus : " + _transferResult.ToString());
			switch (_transferResult)
			{
			case SaveData.TransferResultStatus.STATUS_SUCCESS:
				// 情報保存
				PlayerPrefs.SetString("SaveTransferStartKey", m_InputString + "," + _sessionKey);
				GameData.Flush();
				
				// 終了通知
				m_Timeout = 0;
				NetworkManagerScript.Instance.SavedataTransferEnd(m_InputString, m_SessionKey, OnSavedataTransferEnd);
				break;
			case SaveData.TransferResultStatus.STATUS_BROKE_DATA:
				m_Status = State.RETRY_SAVE_TRANSFER_START;
				break;
			case SaveData.TransferResultStatus.STATUS_NEED_UPDATE:
				NetworkManagerScript.Instance.HideConnectView ();
				UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NEED_UPDATE), 0, okLabel, 
					                                              () => {
					UtilityManagerScript.Instance.HideCommonDialog();
					m_Dialog.SetActive(true);
					}, "DialogButton", -1);
				break;
			}
			break;
			
		case "400":
			if (_statusCode == 330)
			{
				// タイムアウト
				NetworkManagerScript.Instance.SavedataTransferReceivedCode(m_InputString, OnSavedataTransferRecievedCode);
			}
			else
			{
				// その他
				UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_OTHER), 0, okLabel, 
				                                               () => {
					UtilityManagerScript.Instance.HideCommonDialog();
					m_Dialog.SetActive(true);
				}, "DialogButton", _statusCode);
			}
			break;
			
		case "401":
			// 存在しないID
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NOT_EXIST), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
			
		case "500":
			// サーバーエラー
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_FAILD_SERVER), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
			
		default:
			// コマンドを実行してもらえない
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_COMMAND), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
		}
	}

	//============================================================
	// セーブデータ移行：通信終了コールバック
	//============================================================
	private void OnSavedataTransferEnd(string _serverCode, int _statusCode)
	{
		string okLabel = SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE_OK);

		switch (_serverCode)
		{
		case "200":
		case "202":
			PlayerPrefs.DeleteKey("SaveTransferStartKey");
			if(PlayerPrefs.HasKey("SaveTransferCodeKey"))
			{
				PlayerPrefs.DeleteKey("SaveTransferCodeKey");
			}
			GameData.Flush();
			
			m_Timeout = 0;
			//入力状態を無効から通常に.
			InputManagerScript.Instance.InvalidModeForceClear();
			// 終了
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_OK), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				TransferEnd();
			}, "DialogButton", -1);
			break;
			
		case "400":
			// その他
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NO_COUNT), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
			
		case "401":
			// 存在しないID
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NOT_EXIST), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
			
		case "500":
			// サーバーエラー
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_FAILD_SERVER), 0, okLabel,
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
			
		default:
			// コマンドを実行してもらえない
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_COMMAND), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				m_Dialog.SetActive(true);
			}, "DialogButton", _statusCode);
			break;
		}
	}

	//============================================================
	// 移行ID発行コールバック
	//============================================================
	private void OnSavedataTransferIdPublish(string _serverCode, int _statusCode, string _transfer)
	{
		if(string.IsNullOrEmpty(_serverCode) && _statusCode < 0 && string.IsNullOrEmpty(_transfer))
		{
			if (m_Dialog != null)
			{
				m_Dialog.gameObject.SetActive(true);
			}
			else
			{
				CreateTransferCautionDialog();
			}
			return;
		}

		string okLabel = SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE_OK);

		switch (_serverCode)
		{
		case "200":
		case "202":
			m_TransferId = _transfer;
			NetworkManagerScript.Instance.SavedataTransferReceivedCode(m_TransferId, OnSavedataTransferRecievedCode);
			break;
			
		case "400":
			// その他
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NO_COUNT), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		case "401":
			// 存在しないID
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NOT_EXIST), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		case "500":
			// サーバーエラー
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_FAILD_SERVER), 0, okLabel,
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		default:
			// コマンドを実行してもらえない
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_COMMAND), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
		}
	}

	//============================================================
	// 移行ID発行結果をサーバーに通知したときのコールバック
	//============================================================
	private void OnSavedataTransferRecievedCode(string _serverCode, int _statusCode)
	{
		string okLabel = SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.COMMON_NETWORK_ERR_MESSAGE_OK);
		
		switch (_serverCode)
		{
		case "200":
		case "202":
			// 発行したカウントを保存する
			PlayerPrefs.SetString("SaveTransferCodeKey", m_TransferId);
			GameData.Flush();
			
			GameObject.Destroy(m_DialogRoot.gameObject);
			m_DialogRoot = null;
			InputManagerScript.Instance.ChangeCheckLayer("Button");
			LayerManagerScript.Instance.DisableLayerManager();
			SceneManager.LoadScene("00_Q_Initialize");
			break;
			
		case "400":
			// その他
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NO_COUNT), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		case "401":
			// 存在しないID
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_NOT_EXIST), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		case "500":
			// サーバーエラー
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_FAILD_SERVER), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
			
		default:
			// コマンドを実行してもらえない
			UtilityManagerScript.Instance.ShowCommonDialog (SystemLanguageManager.GetText (SystemLanguageManager.TextIndex.OPT_DATA_MIGRATION_NG_COMMAND), 0, okLabel, 
			                                               () => {
				UtilityManagerScript.Instance.HideCommonDialog();
				CreateTransferCautionDialog();
			}, "DialogButton", _statusCode);
			break;
		}
	}

	//============================================================
	// 入力された文字列の切り替え
	//============================================================
	private void SetInputString()
	{
		m_InputTextMesh.text = m_InputString;
		m_KeyBoard = null;
	}

	//============================================================
	// 移行画面の終了
	//============================================================
	private void TransferEnd()
	{
		InputManagerScript.Instance.ChangeCheckLayer("Button");
		GameObject.Destroy(m_DialogRoot.gameObject);
		m_Dialog = null;
		m_DialogBG = null;
		m_DialogRoot = null;
		
		Resources.UnloadUnusedAssets();
		LayerManagerScript.Instance.SetNextLayer( LayerManagerScript.MainLayer.INIT);
	}
	
	//============================================================
	// 注意書きダイアログを生成
	//============================================================
	private void CreateTransferCautionDialog()
	{
		m_MaxCautionPage = pageIndexArray.Length;
		if (GameData.IsReviewMode)
		{
			pageIndexArray = reviewArray;
		}
		// 親を作る
		if (m_DialogRoot == null)
		{
			m_DialogRoot = new GameObject("ROOT").transform;
			m_DialogRoot.parent = this.gameObject.transform;
		}
		// ダイアログを生成する
		m_TransferCautionDialogAsset = loadManager.GetAsset 
			(SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TransferCautionDialog));
		m_Dialog	= GameObject.Instantiate( m_TransferCautionDialogAsset.Asset as GameObject) as GameObject;
		
		if (m_DialogBG == null)
		{
			// ダイアログの背景
			m_DialogBG = UtilityManagerScript.Instance.CreateBlackBG(InputManagerScript.DIALOG_ORDER_IN_LAYER - 1 ,1.0f);
			m_DialogBG.parent = m_DialogRoot;
		}
	
		// プレートにつける
		m_Dialog.transform.parent = m_DialogRoot;
		
		Transform textRootTrans = m_Dialog.transform.FindChild("root");
		Transform iconTrans 	= m_Dialog.transform.FindChild("root/icon");
		Transform textTrans	= m_Dialog.transform.FindChild("root/text");
		TextMesh textMesh	= textTrans.gameObject.GetComponent<TextMesh>();

		if (SystemLanguageManager.GetDeviceLanguage() == "ja_JP")
		{
			textMesh.text = SavedataTransferCaution.GetInstance().CautionText["99"][0].String["ja"];
		}
		else
		{
			textMesh.text = SavedataTransferCaution.GetInstance().CautionText["99"][0].String["en"];
		}
		textMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		float halfX = textMesh.GetComponent<Renderer>().bounds.size.x / 2.0f;
		Vector3 pos = iconTrans.localPosition;
		pos.x = halfX + 1.2f;
		iconTrans.localPosition -= pos;

		Vector3 rootpos = textRootTrans.localPosition;
		rootpos.x = 1.0f;
		textRootTrans.localPosition = rootpos;
		if (SystemLanguageManager.GetDeviceLanguage() != "ja_JP")
		{
			Vector3 scale = textRootTrans.localScale;
			scale.x = 0.9f;
			scale.y = 0.9f;
			textRootTrans.localScale = scale;
		}

		
		// 注意書き
		textTrans	= m_Dialog.transform.FindChild("CautionText");
		m_CautionDialogMesh	= textTrans.gameObject.GetComponent<TextMesh>();
		m_CautionDialogMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		// 表示ページ
		textTrans			= m_Dialog.transform.FindChild("PageNum");
		m_CautionDialogPageMesh	= textTrans.gameObject.GetComponent<TextMesh>();
		m_CautionDialogPageMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		// 注意書き
		SetString(m_NowCautionPage);
	}

	//============================================================
	// 文章をセットする
	//============================================================
	private void SetString(int _nowPage)
	{
		_nowPage = pageIndexArray[_nowPage];
		string setString = string.Empty;
		List<CautionString> stringList = SavedataTransferCaution.GetInstance().CautionText[_nowPage.ToString()];
		foreach (CautionString v in stringList)
		{
			string language = SystemLanguageManager.GetDeviceLanguage() == "ja_JP" ? "ja" : "en";

			if (v.StringColor.Equals("WHITE"))
			{
				setString += v.String[language] + "\n";
			}
			else
			{
				setString += COLOR_RED_START + v.String[language] + COLOR_END + "\n";
			}
		}
		
		m_CautionDialogMesh.text = setString;
		m_CautionDialogPageMesh.text = (_nowPage + 1) + " / " + m_MaxCautionPage;
		if (SystemLanguageManager.GetDeviceLanguage() != "ja_JP")
		{
			Vector3 pos = m_CautionDialogMesh.transform.position;
			pos.x = -5.5f;
			m_CautionDialogMesh.transform.position = pos;
		}
	}

	//============================================================
	// 生成
	//============================================================
	protected override void Awake()
	{
		base.Awake();
		loadManager = AssetLoadManager.Instance;
	}
		
	//============================================================
	//破棄
	//============================================================
	public override void Dispose()
	{
		base.Dispose();
		if(m_TransferEnterIdDialogAsset != null)
		{
			m_TransferEnterIdDialogAsset = loadManager.ReleaseAssetRef(m_TransferEnterIdDialogAsset);
		}
		    
		if(m_TransferCautionDialogAsset != null)
		{  
			m_TransferCautionDialogAsset = loadManager.ReleaseAssetRef(m_TransferCautionDialogAsset);
		}
		
		if(m_TransferCheckDialogAsset != null)
		{
			m_TransferCheckDialogAsset = loadManager.ReleaseAssetRef(m_TransferCheckDialogAsset);
		}
		
		if(m_TransferPublishResultDialogAsset != null)
		{    
			m_TransferPublishResultDialogAsset = loadManager.ReleaseAssetRef(m_TransferPublishResultDialogAsset);
		}
	}
}
