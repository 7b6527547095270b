/*
 * Runs the startup layer that lets a player restore save data with a transfer code before the main
 * scene loads. Initialize first resumes a transfer whose end step was never confirmed. Otherwise
 * it shows the code-entry dialog or hands off to InitContextData, which shows a stored transfer
 * code or moves on to the update check and Next. Button presses reach ButtonFunction and start
 * network requests whose callbacks branch on the server code string. A failure either shows a
 * common dialog that re-shows the layer's dialog on close, or sets a retry State that Update
 * resends. m_Dialog holds the latest dialog, and m_Timeout counts retries across all of these
 * callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using jp.co.zenvelia.resman.res;

/// <summary>
/// Start, Update, Initialize and Dispose each call their LayerBaseScript version first and then add
/// this layer's steps.
/// </summary>
public class InitLayerScript : LayerBaseScript
{
	/// <summary>
	/// CheckTimeout raises its counter before comparing it with this value. With 5, the first five
	/// failures each get a resend and the sixth call moves to TRANSFER_TIMEOUT.
	/// </summary>
	const int TIMEOUT = 5;		// 通信タイムアウト回数（n回目でタイムアウト）
		
	/// <summary>
	/// Wraps the transfer code in the check dialog so only the code is drawn larger; it must stay
	/// paired with LARGE_FONT_END.
	/// </summary>
	private const string LARGE_FONT_START = "<size=250>"; // フォントサイズ大
	private const string LARGE_FONT_END = "</size>"; // フォントサイズ解除

	private Transform m_SelfTrans;
	private GameObject m_Dialog;
	/// <summary>
	/// Input text of the migration dialog. SetInputString writes typed text here, and
	/// DeleteSavedataDialog nulls it along with the dialog.
	/// </summary>
	private TextMesh m_InputTextMesh;
	/// <summary>
	/// Transfer code typed by the player, or restored from the TransferStart preference; it is sent
	/// with every start, end and received-code request.
	/// </summary>
	private string m_InputString = string.Empty;

	/// <summary>
	/// Code read from the TransferCode_KEY preference in InitContextData; it is shown in the check
	/// dialog and sent with a cancel request.
	/// </summary>
	string m_TransferId;
	/// <summary>
	/// Session key from a successful start response, or restored at startup; the end request needs
	/// it together with the code.
	/// </summary>
	string m_SessionKey;
	
	/// <summary>
	/// A RETRY_ state makes Update resend one request on the next frame. CheckTimeout first returns
	/// the state to IDLE, so another resend happens only if the callback sets a retry state again.
	/// </summary>
	enum State 
	{
		IDLE,					// 待機
		RETRY_SAVE_TRANSFER_START,
		RETRY_SAVE_TRANSFER_END,
		RETRY_SAVE_TRANSFER_CANCEL,
		RETRY_ISSUE_ID_END,			// 再送：セーブ引継ぎ　終了確認	
		/// <summary>
		/// Set by CheckTimeout once the retry limit is passed; Update handles it once and then
		/// returns to IDLE.
		/// </summary>
		TRANSFER_TIMEOUT,			// セーブデータ引継ぎ失敗
		UNKNWON,					// 不明
	};
	State m_Status;
	
	/// <summary>
	/// Retry counter shared by every request kind. It is reset to 0 after each success and when the
	/// timeout dialog closes.
	/// </summary>
	int m_Timeout;
	/// <summary>
	/// Set only when Initialize resumes an unfinished transfer. While set, end-step failures retry
	/// on their own, and a timeout leads to the support dialog instead of a common error dialog.
	/// </summary>
	bool m_NotSuccessInit;
	
	/// <summary>
	/// False until the first pass of InitContextData; only that pass may show the migration dialog.
	/// </summary>
	private bool m_GetContextData;
	/// <summary>
	/// Starts true in Awake and is cleared the one time InitContextData shows the migration dialog,
	/// so that path shows it at most once.
	/// </summary>
	private bool m_ShowDataMigrationDialog;

	/// <summary>
	/// Awake runs before Start in Unity, so these defaults are already set when Initialize reads
	/// them.
	/// </summary>
	void Awake()
	{
		m_TransferId = string.Empty;
		m_Timeout = 0;
		m_Status = State.IDLE;
		m_ShowDataMigrationDialog = true;
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();

		m_SelfTrans = transform;

		// Start runs Initialize only when the game is already marked initialized, a flag that Next
		// sets before it loads the main scene.
		if (GameData.GameInitialize)
		{
			Initialize();
		}
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		// Polls the on-screen keyboard opened by ButtonFunction. When the player finishes, the
		// typed text replaces m_InputString, and SetInputString clears the keyboard so the text is
		// applied only once.
		if (m_KeyBoard != null)
		{
			if (m_KeyBoard.done)
			{
				m_InputString = m_KeyBoard.text;
				SetInputString();
			}
		}
		if(m_Status == State.IDLE){	// 待機状態
		}else if(m_Status == State.RETRY_SAVE_TRANSFER_START){
			// CheckTimeout has already set the state back to IDLE, so this resend goes out in one
			// frame only; OnSavedataTransferStart then decides whether to retry again.
			if (!CheckTimeout())
			{
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferStart(m_InputString, OnSavedataTransferStart);
			}
		}else if(m_Status == State.RETRY_SAVE_TRANSFER_END){	// 再送：セーブ引継ぎ　終了確認
			if (!CheckTimeout())
			{
				// Reuses the code and session key already held, which come from the earlier start
				// response or from the stored preference.
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferEnd(m_InputString, m_SessionKey, OnSavedataTransferEnd);
			}
		}else if(m_Status == State.RETRY_SAVE_TRANSFER_CANCEL){
			if (!CheckTimeout())
			{
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferCancel(m_TransferId, OnSavedataTransferCancel);
			}
		}else if(m_Status == State.RETRY_ISSUE_ID_END){	// 再送：引退きコード取得　終了確認
			if (!CheckTimeout())
			{
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferReceivedCode(m_InputString, OnSavedataTransferRecievedCode);
			}
		}else if (m_Status == State.TRANSFER_TIMEOUT)
		{
			// The state is cleared first so the timeout handling runs only once.
			m_Status = State.IDLE;
			if (m_NotSuccessInit)
			{
				// A resumed transfer that still cannot finish gets the support dialog, whose send
				// button reports the code and session key through SendFeedback.
				CreateSendSupportDialog();
			}
			else
			{
				string title = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogOkTitle);
				SingletonScript<InputManagerScript>.Instance.InvalidModeForceClear();
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationTransferError), 0.0f, title, () =>
				{
					SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
					
					// Reset so the next send from the dialog gets a full set of retries.
					m_Timeout = 0;
					SetActiveDialog(true);
				}, "DialogButton");
			}
		}
	}

	/// <summary>
	/// Example with TIMEOUT 5: after a reset to 0, calls one to five raise the counter to 1 through
	/// 5 and return false, so the caller resends. The sixth call raises it to 6, sets
	/// TRANSFER_TIMEOUT and hides every connection indicator.
	/// </summary>
	bool CheckTimeout()
	{
		m_Timeout++;
		if (m_Timeout > TIMEOUT)
		{
			Debug.Log(" *** CheckTimeout TRUE");
			m_Status = State.TRANSFER_TIMEOUT;
			//通信エフェクト落とす
			SingletonScript<NetworkManagerScript>.Instance.HideConnectAll();
			return true;
		}
		else
		{
			Debug.Log(" *** CheckTimeout FALSE");
			// Leaves the retry state even while it allows the resend, so one Update frame sends at
			// most one request.
			m_Status = State.IDLE;
			return false;
		}
	}
	
	/// <summary>
	/// Returns early when a dialog is already held. The black background is parented under the
	/// dialog, so destroying m_Dialog removes the background too.
	/// </summary>
	void CreateUpdateAnnounceDialog()
	{
		if(m_Dialog != null){ return; }
		
		Transform a_BlackBG = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50,0.9f);
		m_UpdateAnnounceDialogAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.UpdateAnnounceDialog)); 
		m_Dialog = Object.Instantiate(m_UpdateAnnounceDialogAsset.Asset as GameObject);
		a_BlackBG.parent = m_Dialog.transform;
		m_Dialog.transform.parent = m_SelfTrans;
	}

	/// <summary>
	/// Builds the dialog shown when a resumed transfer times out. It fills two text meshes from the
	/// language table and gives them the dialog sorting order so they draw above the background.
	/// </summary>
	void CreateSendSupportDialog()
	{
		m_TransferSendSupportDialogAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.TransferSendSupportDialog)); 
		m_Dialog = Object.Instantiate(m_TransferSendSupportDialogAsset.Asset as GameObject);
		m_Dialog.transform.parent = m_SelfTrans;

		Transform a_BlackBG = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50,0.9f);
		TextMesh a_Text;
		a_BlackBG.parent = m_Dialog.transform;
		Transform supportText = m_Dialog.transform.FindChild ("SupportText");
		a_Text = supportText.gameObject.GetComponent<TextMesh>();
		a_Text.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogInformTransferSend);
		supportText.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		Transform root = m_Dialog.transform.FindChild ("root");
		Transform icon = m_Dialog.transform.FindChild ("root/icon");
		a_Text = m_Dialog.transform.FindChild ("root/text").gameObject.GetComponent<TextMesh>();
		a_Text.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogInformSaveDataFilecopy);
		a_Text.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		
		// アイコンのズレ修正.
		float width = a_Text.GetComponent<Renderer>().bounds.size.x / 2;
		// width is half the rendered text width. position copies the icon's own local y and z, so
		// subtracting it sets y and z to 0 and moves x left by width + 1.2. For text 4 units wide,
		// x moves left by 3.2.
		Vector3 position = icon.localPosition;
		position.x = width + 1.2f;
		icon.localPosition -= position;

		// ダイアログの中心合わせ修正.
		position = root.localPosition;
		// Only the root's x is replaced; y and z keep their prefab values.
		position.x = 1.0f;
		root.localPosition = position;
	}

	// 初期処理.
	public override void Initialize()
	{
		base.Initialize();

		SingletonScript<RewardVideoManagerScript>.Instance.Initialize();
		
		// A non-empty TransferStart value means the save data from a start response was applied
		// but the end was never confirmed. OnSavedataTransferStart writes it as code + ',' +
		// session key, and a successful end deletes it.
		string _transferId = PlayerPrefs.GetString(GameData.TransferStart, string.Empty);
		System.Action _func = () =>
		{
			if(!string.IsNullOrEmpty(_transferId))
			{
				// The first part is the code and the second is the session key, in the order they
				// were written.
				string[] _array = _transferId.Split (','); 
				m_NotSuccessInit = true;
				m_InputString = _array[0];
				m_SessionKey = _array[1];
				// Only the end step is resent, because the save data was applied before this value
				// was stored.
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferEnd(m_InputString, m_SessionKey, OnSavedataTransferEnd);
			}
			else
			{
				// Without a user ID the code-entry dialog is shown; with one, the flow goes on to
				// the stored transfer code or the update check.
				if(string.IsNullOrEmpty(GameData.UserID))
				{
					//ダイアログ表示中は入力を無効にする.
					SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
					CreateSavedataMigrationDialog();	// セーブデータ移行ダイアログ表示.
				}
				else
				{
					InitContextData();
				}
			}
		};

		_func.Invoke ();
	}

	// IS-122: コンテキストからのデータ引き継ぎ.
	private void InitContextData()
	{
		Debug.Log("!!!!!!!!! INIT CONTEXT : " + GameData.GameInitialize);

		// Both paths below share this body, so it can run in the GetUserInfo callback when no user
		// ID is known yet.
		System.Action _func = () =>
		{
			// On the first pass, a stored code shows the migration dialog once, provided the game
			// is not yet initialized. Closing that dialog calls back here for a second pass.
			if (!m_GetContextData)
			{
				m_GetContextData = true;

				m_TransferId = PlayerPrefs.GetString(GameData.TransferCode_KEY, string.Empty);
				if(!string.IsNullOrEmpty(m_TransferId)){
					//データ移行ダイアログ表示.
					if (m_ShowDataMigrationDialog && !GameData.GameInitialize)
					{
						// Cleared before the dialog is created so the next pass goes to the check
						// dialog instead.
						m_ShowDataMigrationDialog = false;
						CreateSavedataMigrationDialog();
					}
					else
					{
						//ダイアログ表示中は入力を無効に.
						SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
						// Shows the stored code; the cancel button sends m_TransferId through
						// ButtonFunction.
						CreateCheckTransferCodeDialog(m_TransferId);
					}
				}
				else
				{
					// With no stored code, the update check chooses between the announce dialog
					// and Next.
					CheckUpdate ();
				}
			}
			else
			{
				// Later passes skip the migration dialog and go to the check dialog or straight to
				// the update check.
				m_TransferId = PlayerPrefs.GetString(GameData.TransferCode_KEY, string.Empty);
				if (!string.IsNullOrEmpty(m_TransferId))
				{
					//ダイアログ表示中は入力を無効に.
					SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
					CreateCheckTransferCodeDialog(m_TransferId);
				}
				else
				{
					CheckUpdate ();
				}
			}
		};
		
		// GetUserInfo is requested only when no user ID is known, and _func then runs in its
		// callback.
		if (string.IsNullOrEmpty (GameData.UserID))
		{
			SingletonScript<NetworkManagerScript>.Instance.GetUserInfo (() => 
			{
				_func.Invoke ();
			});
		}
		else
		{
			_func.Invoke ();
		}
	}

	// 新規 // セーブデータ転送ダイアログ作成.
	void CreateSavedataMigrationDialog()
	{
		// Builds the dialog where the player enters a code. Its input text starts as a guide
		// string, and SetInputString replaces it with the typed code.
		m_SavedataMigrationDialogAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.SavedataMigrationDialog)); 
		m_Dialog = Object.Instantiate(m_SavedataMigrationDialogAsset.Asset as GameObject);
		m_Dialog.transform.parent = m_SelfTrans;

		Transform a_BlackBG = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50,0.9f);
		TextMesh a_Text;
		a_BlackBG.parent = m_Dialog.transform;
		Transform _transform = m_Dialog.transform.FindChild ("dialogText");
		a_Text = _transform.gameObject.GetComponent<TextMesh>();
		a_Text.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogTransferCodeHint);
		_transform.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		
		_transform = m_Dialog.transform.FindChild ("Input/InputText");
		m_InputTextMesh = _transform.gameObject.GetComponent<TextMesh>();
		m_InputTextMesh.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogTransferCodeInputGuide);
		m_InputTextMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
	}

	/// <summary>
	/// Returns early when no dialog is held; otherwise it destroys the dialog and drops the input
	/// text reference with it.
	/// </summary>
	void DeleteSavedataDialog()
	{
		if (m_Dialog != null)
		{
			Object.Destroy(m_Dialog);
			m_Dialog = null;
			m_InputTextMesh = null;
		}
	}

	// 新規 // セーブデータ引継ぎ確認ダイアログ作成.
	void CreateCheckTransferCodeDialog(string _transferId)
	{
		// Builds the dialog that shows a stored transfer code in large type, followed by a caution
		// text of two lines.
		m_TransferCodeDialogAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.TransferCodeDialog)); 
		m_Dialog = Object.Instantiate(m_TransferCodeDialogAsset.Asset as GameObject);
		m_Dialog.transform.parent = m_SelfTrans;
		
		Transform a_BlackBG = SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50,0.9f);
		TextMesh a_Text;
		a_BlackBG.parent = m_Dialog.transform;
		
		Transform _transform = m_Dialog.transform.FindChild ("ResultText");
		a_Text = _transform.gameObject.GetComponent<TextMesh>();
		a_Text.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		// The result is the heading, two newlines, and then the code between the size tags, so
		// only the code is enlarged.
		a_Text.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogTransferCode) + "\n\n" +
			LARGE_FONT_START + _transferId + LARGE_FONT_END;

		_transform = m_Dialog.transform.FindChild ("CautionText");
		a_Text = _transform.gameObject.GetComponent<TextMesh>();
		a_Text.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;
		a_Text.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogTransferCodeNotification);
		a_Text.text += "\n" + SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogTransferCodeDescribe);
	}
	
	// セーブ引継ぎ開始（セーブデータ引継ぎID通知）
	void OnSavedataTransferStart(string _serverCode, string _json, string _md5, int _statusCode, string _sessionKey)
	{
		// When all four values are empty or negative, the response is treated as missing and the
		// dialog is shown again with no message.
		if (string.IsNullOrEmpty(_serverCode) && string.IsNullOrEmpty(_json) && _statusCode < 0 && string.IsNullOrEmpty(_sessionKey))	
		{
			SetActiveDialog(true);
			return;
		}
		Debug.Log (_serverCode);
		Debug.Log (_json);
		Debug.Log (_statusCode);
		
		string title = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogOkTitle);
		
		switch(_serverCode)
		{
		case "200":	// 成功した場合
		case "202":
			{
				// Kept before the data is applied so the end request and any retry use this key.
				m_SessionKey = _sessionKey;

				//入力を非有効に.
				SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
				
				// Applies the received JSON, checked against the MD5 value; only STATUS_SUCCESS
				// goes on to the end step.
				SaveData.TransferResultStatus _result = SaveData.GetInstance().TransferSaveData(_json, _md5);
				if (_result == SaveData.TransferResultStatus.STATUS_SUCCESS)
				{
					// Stored before the end request, so if the end never succeeds, the next
					// Initialize finds this value and resends the end step.
					PlayerPrefs.SetString(GameData.TransferStart, m_InputString + "," + _sessionKey);

					GameData.Flush();

					// Gives the end request a fresh retry count.
					m_Timeout = 0;
					SingletonScript<NetworkManagerScript>.Instance.SavedataTransferEnd(m_InputString, m_SessionKey, OnSavedataTransferEnd);
				}
				else
				{
					switch (_result)
					{
						// 破損
						case SaveData.TransferResultStatus.STATUS_BROKE_DATA:
							// Update resends the start request on the next frame, up to the retry
							// limit.
							m_Status = State.RETRY_SAVE_TRANSFER_START;
							break;
							
						// アップデート必要
						case SaveData.TransferResultStatus.STATUS_NEED_UPDATE:
							SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
							SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationErrorInfoNeedUpdate),
								0.0f,
								title,
								() =>
								{
									SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
									SetActiveDialog(true);
								}, "DialogButton");
							break;
					}
				}
				break;
			}
			case "400":	// エラー
			{	
				// Status code 330 sends a received-code request. If that succeeds,
				// OnSavedataTransferRecievedCode sends the start request again with the same code.
				if(_statusCode == 330)
				{
					SingletonScript<NetworkManagerScript>.Instance.SavedataTransferReceivedCode(m_InputString, OnSavedataTransferRecievedCode);
				}
				else
				{
					// Each error dialog here re-shows the hidden migration dialog when closed, so
					// the player can try again.
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationErrorInfoNotfound),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				break;
			}
			case "401":	// アカウント情報不整合
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogAccountError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
			case "500":	// サーバエラー
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogServerError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
			// Any other server code, including an empty one, is reported as no internet
			// connection.
			default:
			{
				// Internet接続なし
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogNotInternetConnection),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
		}
	}

	// 新規.
	void OnSavedataTransferEnd(string _serverCode, int _statusCode)
	{
		string title = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogOkTitle);

		switch (_serverCode)
		{
			case "200":
			case "202":
			{
				// Both stored keys are removed, so the next startup neither resumes this transfer
				// nor shows the old transfer code.
				PlayerPrefs.DeleteKey(GameData.TransferStart);
				if (PlayerPrefs.HasKey(GameData.TransferCode_KEY))
				{
					PlayerPrefs.DeleteKey(GameData.TransferCode_KEY);
				}

				GameData.Flush();

				m_Timeout = 0;

				// A resumed transfer goes on with no success message. DeleteSavedataDialog returns
				// early if no dialog was created on this path.
				if (m_NotSuccessInit)
				{
					//入力状態を無効から通常に.
					SingletonScript<InputManagerScript>.Instance.InvalidModeForceClear();
					DeleteSavedataDialog();
					InitContextData();
				}
				else
				{
					//入力状態を無効から通常に.
					SingletonScript<InputManagerScript>.Instance.InvalidModeForceClear();
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationTransferSuccess),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							DeleteSavedataDialog();
							InitContextData();
						}, "Button", -1);
				}
				break;
			}
			case "400":
			{
				// During a resumed transfer, every failure code here sets RETRY_SAVE_TRANSFER_END.
				// Update then retries until CheckTimeout ends in the support dialog.
				if (m_NotSuccessInit)
				{
					m_Status = State.RETRY_SAVE_TRANSFER_END;
				}
				else
				{
					// Outside a resume, the player sees the error, and the hidden dialog is shown
					// again when it closes.
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationTransferTransmissionConfirmed),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				break;
			}
			case "401":
			{
				if (m_NotSuccessInit)
				{
					m_Status = State.RETRY_SAVE_TRANSFER_END;
				}
				else
				{
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogAccountError),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				
				break;
			}
			case "500":
			{
				if (m_NotSuccessInit)
				{
					m_Status = State.RETRY_SAVE_TRANSFER_END;
				}
				else
				{
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogServerError),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				
				break;
			}
			default:
			{
				if (m_NotSuccessInit)
				{
					m_Status = State.RETRY_SAVE_TRANSFER_END;
				}
				else
				{
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogNotInternetConnection),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				break;
			}
		}
	}

	// セーブ引継ぎキャンセル通知.
	void OnSavedataTransferCancel(string _serverCode, int _statusCode)
	{
		// A negative status code re-shows the dialog without any message.
		if (_statusCode < 0)
		{
			m_Dialog.gameObject.SetActive(true);
			return;
		}

		string title = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogOkTitle);

		switch (_serverCode)
		{
			case "200":
			case "202":
			{
				// After a cancel the stored code is deleted and Initialize runs again from the
				// top.
				m_Timeout = 0;
				DeleteSavedataDialog();
				PlayerPrefs.DeleteKey(GameData.TransferCode_KEY);
				GameData.Flush();
				SingletonScript<InputManagerScript>.Instance.InvalidModeForceClear();
				Initialize();
				break;
			}
			case "400":
			{
				// Status code 553 gets its own message; every other 400 response reports an
				// invalid number.
				if(_statusCode == 553)
				{
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.ErrorMessage_821),
						1.2f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				else
				{
					SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogReceiptNumberInvalid),
						0.0f,
						title,
						() =>
						{
							SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
							SetActiveDialog(true);
						}, "Button", _statusCode);
				}
				break;
			}
			case "401":
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogAccountError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
			case "500":
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogServerError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
			default:
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogNotInternetConnection),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "Button", _statusCode);
				break;
			}
		}
	}

	// セーブ引継ぎ番号承認通知.
	void OnSavedataTransferRecievedCode(string _serverCode, int _statusCode)
	{
		string title = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogOkTitle);

		switch (_serverCode)
		{
			case "200":
			case "202":
			{
				// Success sends the start request again with the same code and a fresh retry
				// count.
				m_Timeout = 0;
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferStart(m_InputString, OnSavedataTransferStart);
				break;
			}
			case "400":
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.SavedataMigrationTransferTransmissionConfirmed),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "DialogButton", _statusCode);
				break;
			}
			case "401":
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogAccountError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "DialogButton", _statusCode);
				break;
			}
			case "500":
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogServerError),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "DialogButton", _statusCode);
				break;
			}
			default:
			{
				SingletonScript<UtilityManagerScript>.Instance.ShowCommonDialog(SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogNotInternetConnection),
					0.0f,
					title,
					() =>
					{
						SingletonScript<UtilityManagerScript>.Instance.HideCommonDialog();
						SetActiveDialog(true);
					}, "DialogButton", _statusCode);
				break;
			}
		}
	}
	
	/// <summary>
	/// Every error dialog calls this when it closes; it does nothing when no dialog is held.
	/// </summary>
	void SetActiveDialog(bool _active)
	{
		if (m_Dialog == null)
		{
			return;
		}
		
		m_Dialog.SetActive (_active);
	}
	
	// 新規.
	public void ButtonFunction(ButtonScript.ButtonLabel _label)
	{
		switch (_label)
		{
			case ButtonScript.ButtonLabel.INIT_UPDATE_YES:
			{
				// Opens the store page and then leaves for the main scene without waiting.
				Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics");
				Next();
				break;
			}
			case ButtonScript.ButtonLabel.INIT_UPDATE_NO:
			{
				Next();
				break;
			}
			case ButtonScript.ButtonLabel.INIT_MIGRATION_CODE_INPUT:
			{
				// The keyboard opens with the current input, and Update polls it until it reports
				// done.
				m_KeyBoard = TouchScreenKeyboard.Open(m_InputString, TouchScreenKeyboardType.Default);
				break;
			}
			case ButtonScript.ButtonLabel.INIT_MIGRATION_CODE_SEND:
			{
				// The dialog is hidden rather than destroyed, so the error dialogs can show it
				// again through SetActiveDialog(true).
				SetActiveDialog(false);
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferStart(m_InputString, OnSavedataTransferStart);
				break;
			}
			case ButtonScript.ButtonLabel.INIT_MIGRATION_DIALOG_CLOSE:
			{
				DeleteSavedataDialog();
				InitContextData();
				break;
			}
			case ButtonScript.ButtonLabel.INIT_TRANSFER_CANCEL:
			{
				SetActiveDialog(false);
				SingletonScript<NetworkManagerScript>.Instance.SavedataTransferCancel(m_TransferId, OnSavedataTransferCancel);
				break;
			}
			case ButtonScript.ButtonLabel.INIT_SEND_SUPPORT:
			{
				// Builds a report from the user ID text, a failure line, the transfer code and the
				// session key.
				string sendMessage = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.CommonDialogInformUserId) + "\n";
				sendMessage += "\n";
				sendMessage += "TransferFinish Failed\n";
				sendMessage += "\n";
				sendMessage += "TransferId : " + m_InputString + "\n";
				sendMessage += "SessionId : " + m_SessionKey;
				SNSManager.SendFeedback("[Q] 引き継ぎエラー", "support@studio.example", sendMessage);
				break;
			}
			default:
			{
				break;
			}
		}
	}

	/// <summary>
	/// IsUpdateAnnouce decides whether the announce dialog appears first; its yes and no buttons
	/// both end in Next.
	/// </summary>
	void CheckUpdate ()
	{
		if (GameData.IsUpdateAnnouce)
		{
			CreateUpdateAnnounceDialog ();
		}
		else
		{
			Next ();
		}
	}

	/// <summary>
	/// Destroys any held dialog and releases the dialog assets. It then marks the game initialized,
	/// loads game data and opens the main scene in the load callback.
	/// </summary>
	private void Next ()
	{
		if (m_Dialog)
		{
			Object.Destroy(m_Dialog);
			m_Dialog = null;
		}
		
		Dispose();

		// Set before the scene load, so a later Start of this layer goes through Initialize.
		GameData.GameInitialize = true;
		SingletonScript<UtilityManagerScript>.Instance.GameDataLoad(() =>
			SceneManager.LoadScene("01_Q_Main"));
	}

	/// <summary>
	/// Called only after the keyboard reports done; clearing m_KeyBoard stops Update from applying
	/// the same text again.
	/// </summary>
	private void SetInputString()
	{
		m_InputTextMesh.text = m_InputString;
		m_KeyBoard = null;
	}

	/// <summary>
	/// Non-null only while a keyboard opened by ButtonFunction is pending.
	/// </summary>
	private TouchScreenKeyboard m_KeyBoard;

	/// <summary>
	/// Asset references fetched when each dialog is built; Dispose releases the ones that are set.
	/// </summary>
	private GameAsset m_TransferSendSupportDialogAsset;
	private GameAsset m_SavedataMigrationDialogAsset;
	private GameAsset m_TransferCodeDialogAsset;
	private GameAsset m_UpdateAnnounceDialogAsset;

	/// <summary>
	/// Each held reference is passed to ReleaseAssetRef, and the field takes that call's return
	/// value.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
		
		if (m_TransferSendSupportDialogAsset != null)
		{
			m_TransferSendSupportDialogAsset = AssetLoadManager.Instance.ReleaseAssetRef(m_TransferSendSupportDialogAsset);
		}
		if (m_SavedataMigrationDialogAsset != null)
		{
			m_SavedataMigrationDialogAsset = AssetLoadManager.Instance.ReleaseAssetRef(m_SavedataMigrationDialogAsset);
		}
		if (m_TransferCodeDialogAsset != null)
		{
			m_TransferCodeDialogAsset = AssetLoadManager.Instance.ReleaseAssetRef(m_TransferCodeDialogAsset);
		}
		if (m_UpdateAnnounceDialogAsset != null)
		{
			m_UpdateAnnounceDialogAsset = AssetLoadManager.Instance.ReleaseAssetRef(m_UpdateAnnounceDialogAsset);
		}
	}
}
