/*
 * Drives the startup asset bundle download, then hands control to the init layer. Only the first
 * Initialize call in a process downloads: it creates a ResourceDownloader child and starts a
 * looping text animation alongside DownloadAction. DownloadAction runs three downloader phases in
 * order (initial files, diff files, finish). Each phase is retried until OnPhaseFinished reports
 * true, with an error dialog shown between attempts. It then loads stage composition, stage select
 * resources and ad settings, destroys the downloader, waits briefly, hides this object and
 * initialises the init layer. Update draws the progress gauge only while showProgress, set by the
 * diff phase, is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Collections;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.loader;
using jp.co.lanvivia.ad;
using jp.co.lanvivia.physics.data.lifegohan;
using fastJSON;

public class AssetBundleLoaderLayerScript : LayerBaseScript
{
	/// <summary>
	/// Name of the asset that LoadStageComposition reads out of the stage composition bundle.
	/// </summary>
	public const string LOAD_STAGE = "General";

    [SerializeField]
    private InitLayerScript m_GameInitScript;									// 初期化レイヤー

	/// <summary>
	/// Gauge x scale at 100% progress; Update multiplies it by the 0..1 progress value.
	/// </summary>
	private const float GAUGE_WIDTH_MAX = 9.95f;								// ゲージの長さ最大値
	private readonly Vector3 GAUGE_DEFAULT_POS = new Vector3(-4.975f, 0, -1);	// ゲージの表示座標

	public GameObject progressRoot;												// プログレスバー表示ルート
	public Transform gaugeTransform;											// ゲージの長さを調整するトランスフォーム
	public TextMesh downloadText;												// ダウンロードテキスト管理
	public TextMesh percentText;												// プログレスバー割合表示テキスト

	/// <summary>
	/// Created in Initialize as a child object and destroyed in DisposeObjects; Update reads its
	/// Progress only once showProgress is on, which happens after creation.
	/// </summary>
	private ResourceDownloader downloader = null;

	/// <summary>
	/// Error dialog prefab handle, loaded again on each failed phase and released in
	/// DisposeObjects.
	/// </summary>
	private GameAsset dialog;
	private AssetLoadManager manager;

	/// <summary>
	/// Written only by OnPhaseFinished; each phase loop resets it to false and repeats the phase
	/// until it becomes true.
	/// </summary>
	private bool isDone = false;
	private bool showProgress = false;											// プログレスバーの表示を行うかどうか
	private bool connectViewVisible = false;									// 通信中メッセージビューの表示可否
	private bool smallConnectViewVisible = false;								// SmallView通信中メッセージビューの表示可否

	// 初回起動フラグ
	private static bool isInitialized = false;

	private void Awake()
	{
		manager = AssetLoadManager.Instance;
	}

	public override void Initialize()
	{
		base.Initialize ();

		// 初回時
		if (isInitialized) {
			// The static flag survives scene loads, so every later Initialize skips downloading
			// and goes straight to the main scene.
			SceneManager.LoadScene("01_Q_Main");
			return;
		}
		isInitialized = true;

		// リソースダウンロードクラスを子オブジェクトに追加する
		var obj = new GameObject ("ResourceDownloader");
		// Parenting keeps the downloader under this layer until DisposeObjects destroys its
		// GameObject.
		obj.transform.parent = this.gameObject.transform;
		this.downloader = obj.AddComponent<ResourceDownloader> ();

		// プログレスバーのテキストを更新するコルーチン呼び出し
		StartCoroutine (this.UpdateProgressText ());
		// ダウンロードを行うコルーチン呼び出し
		StartCoroutine (this.DownloadAction ());
	}

	// ゲージ初期化処理
	private void InitializeGauge()
	{
		if(this.gaugeTransform != null)
		{
			// ゲージの横幅を0にする
			Vector3 scale = this.gaugeTransform.localScale;
			scale.x = 0.0f;
			this.gaugeTransform.localScale = scale;

			// ゲージのポジションを左端にする
			this.gaugeTransform.localPosition = this.GAUGE_DEFAULT_POS;
		}
	}

	// プログレスバーのテキストを更新する
	private IEnumerator UpdateProgressText()
	{
		// Counts frames; every 30 frames the dot count steps 1, 2, 3, then wraps to 0, so after 90
		// frames the text reads "Downloading..." and after 120 frames it is back to "Downloading".
		int _downLoadAnimationCount = 0;
		int _periodNum = 0;
		downloadText.text = "Downloading";
		// Never exits on its own; Unity stops the coroutine when this GameObject is deactivated at
		// the end of DownloadAction.
		while (true) {
			_downLoadAnimationCount++;
			if (_downLoadAnimationCount >= 30) {
				_downLoadAnimationCount = 0;
				_periodNum++;
				if (_periodNum > 3) {
					_periodNum = 0;
				}
				downloadText.text = "Downloading" + DownloadStringAnimation (_periodNum);
			}

			yield return null;
		}
	}

	// アセットバンドルのダウンロードを制御する
	private IEnumerator DownloadAction()
	{
		// Manifestデータ用の情報をロード
		AssetInformation manifestInfo = Resources.Load<AssetInformation>("AssetInformation/AssetBundleManifest");
		AssetInformation aaiInfo = Resources.Load<AssetInformation>("AssetInformation/AllAssetInformations");
		// Asset information has to be set before any downloader phase runs.
		downloader.InitAssetInformation (aaiInfo, manifestInfo);

		Debug.Log ("初期化用のファイルのダウンロード処理を実行.");
		this.SetConnectViewVisibility (true);
		this.isDone = false;
		// The phase reports its result through OnPhaseFinished; if it ends without reporting true,
		// the connect view is hidden, the error dialog waits for OK, and the phase runs again.
		while(this.isDone == false)
		{
			yield return StartCoroutine(this.downloader.DownloadInitialFiles(this.OnPhaseFinished));

			// アセットバンドルのダウンロード失敗時
			if (this.isDone == false) {
				this.SetConnectViewVisibility (false);
				yield return StartCoroutine (this.DisplayErrorDialog ());
				this.SetConnectViewVisibility (true);
			}
		}
		this.SetConnectViewVisibility (false);

		Debug.Log ("差分のあったファイルのダウンロード処理を実行.");
		// Copied from the manager's diff list; when it is empty the progress bar and small connect
		// view stay hidden, but the diff phase still runs.
		List<AssetInformation> diff = new List<AssetInformation>(manager.DiffAssetInformationList);
		this.showProgress = (diff.Count > 0);	// 差分がある場合はプログレスバーを表示
		SetSmallConnectViewVisibility (this.showProgress);	// 差分がある場合はSmall通信マークを表示
		this.isDone = false;
		while(this.isDone == false)
		{
			yield return StartCoroutine(this.downloader.DownloadDiffFiles(diff, this.OnPhaseFinished));

			// アセットバンドルのダウンロード失敗時
			if (this.isDone == false) {
				this.SetSmallConnectViewVisibility (false);
				yield return StartCoroutine (this.DisplayErrorDialog ());
				this.SetSmallConnectViewVisibility (true);
			}
		}
		this.SetSmallConnectViewVisibility (false);

		Debug.Log ("ダウンロードの終了処理を実行.");
		// The finish phase switches back to the full connect view, which stays up through resource
		// loading.
		this.SetConnectViewVisibility (true);
		this.isDone = false;
		while (this.isDone == false) {
			yield return StartCoroutine (this.downloader.FinishDownloding (this.OnPhaseFinished));

			// アセットバンドルのダウンロード失敗時
			if (this.isDone == false) {
				this.SetConnectViewVisibility (false);
				yield return StartCoroutine (this.DisplayErrorDialog ());
				this.SetConnectViewVisibility (true);
			}
		}

		// アセットバンドル読込
		yield return StartCoroutine (LoadStartupResources ());

		// 通信中メッセージウィンドウ非表示
		SetConnectViewVisibility (false);

		Debug.Log ("AssetBundleLoadLayerScript: Download Finished.");
		this.DisposeObjects ();

		yield return new WaitForSeconds (0.48f);	// 0.48秒待機

		// 自分を非表示にして、初期化のレイヤーを表示された状態にする
		gameObject.SetActive (false);
		// The init layer is started only after this object has been deactivated, which also halts
		// the text animation coroutine.
		m_GameInitScript.Initialize ();
	}

	// アプリケーション起動時に必要な ResourceSystem 内のリソースを読み込む
	private IEnumerator LoadStartupResources()
	{
		// The three loads run strictly in sequence; stage composition comes first because its data
		// also sets up purchasing.
		yield return StartCoroutine (LoadStageComposition ());
		yield return StartCoroutine (StageselectResourceManager.Instance.Init ());	// ステージセレクトで必要なリソースを読み込む
		yield return StartCoroutine (LoadAdSetting ());								// 広告の設定情報を読み込む
	}

	// ローカルのファイルから、ステージ構成データファイルを読み出す
	private IEnumerator LoadStageComposition()
	{
		// ＤＬした場所からデータを読み込み
		AssetInformation info = Resources.Load<AssetInformation> ("AssetInformation/StageComposition");
		// GetAsset returns a handle that completes asynchronously, so the loop waits frame by
		// frame until Finished.
		GameAsset asset = this.manager.GetAsset(info);
		while (asset.Finished == false) {
			yield return null;
		}

		AssetBundle ab = asset.Asset as AssetBundle;
		StageComposition data = null;
		// If the bundle lacks a StageComposition named LOAD_STAGE, data ends up null and is stored
		// as is.
		AssetBundleRequest req = ab.LoadAssetAsync<StageComposition>(LOAD_STAGE);
		yield return req;
		data = req.asset as StageComposition;

		StageCompositionManager.Instance.compositionData = data;

		// 課金情報をセット
		UtilityManagerScript.Instance.SetPurchaseManagerInitialize (StageCompositionManager.Instance.compositionData);
	}

	// ローカルのファイルから、アドネットワーク設定情報ファイルを読み出すモジュールの起動
	private IEnumerator LoadAdSetting()
	{
		// ＤＬした場所からデータを読み込み
		AssetInformation info = Resources.Load<AssetInformation> ("AssetInformation/AdSetting");
		GameAsset asset = this.manager.GetAsset(info);
		while (asset.Finished == false) {
			yield return null;
		}

		AssetBundle ab = asset.Asset as AssetBundle;
		SpotInformationMaster data = null;
		// The master name is chosen by the language: the flag passed is the negation of IsEnglish.
		AssetBundleRequest req = ab.LoadAssetAsync<SpotInformationMaster>( AdUtility.GetSpotInformationMasterName( !UtilityManagerScript.Instance.IsEnglish ) );
		yield return req;
		data = req.asset as SpotInformationMaster;

		// Stored in the static AdUtility.adSetting before AdManager is initialised from it.
		AdUtility.adSetting = data;

		// 広告マネージャーの初期化
		AdManager.Instance.Init (AdUtility.adSetting);
	}

	// ダウンロード処理の各段階の終了通知
	private void OnPhaseFinished(bool result)
	{
		// A false result keeps the calling phase loop retrying; true lets DownloadAction move to
		// the next phase.
		this.isDone = result;
	}

	// アセットバンドルのダウンロード終了時の処理
	private void DisposeObjects()
	{
		// ダウンローダーのコンポーネントを削除
		GameObject.Destroy (this.downloader.gameObject);

		// ダイアログの開放
		this.dialog = manager.ReleaseAssetRef(dialog);
	}
	// 通信中メッセージを表示・非表示する
	private void SetConnectViewVisibility(bool isVisible)
	{
		// Records the state, then shows or hides NetworkManagerScript's full connect view to
		// match.
		connectViewVisible = isVisible;

		if(isVisible)
		{
			SingletonScript<NetworkManagerScript>.Instance.ShowConnectView();
		} else
		{
			SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
		}
	}
	// SmallView通信中メッセージを表示・非表示する
	private void SetSmallConnectViewVisibility(bool isVisible)
	{
		this.smallConnectViewVisible = isVisible;
		
		if(isVisible)
		{
			SingletonScript<NetworkManagerScript>.Instance.ShowConnectSmallView();
		} else
		{
			SingletonScript<NetworkManagerScript>.Instance.HideConnectSmallView();
		}
	}

	// プログレスバーのテキスト表記の調整を行う
	private string DownloadStringAnimation(int _periodNum)
	{
		// Builds one dot per period, e.g. 3 gives "..."; zero or a negative count gives an empty
		// string.
		string _resultText = string.Empty;
		for (int i = 0; i < _periodNum; i++) {
			_resultText += ".";
		}

		return _resultText;
	}

	protected override void Update()
	{
		base.Update ();

		// 表示状態でなければ、スキップ
		if(showProgress == false) return;

		// プログレスバー自体のゲームオブジェクトを表示
		if(progressRoot.activeInHierarchy == false)
		{
			// Activates the bar on the first frame progress is shown; later frames skip this.
			progressRoot.SetActive(true);
		}

		// ダウンロードの進行率を取得する
		float value = downloader.Progress;

		// ダウンロードの進行を画面に適応する
		percentText.text = (value*100).ToString("f2") + "%";

		// Gauge x scale is the full width times progress; e.g. progress 0.5 gives 9.95 * 0.5 =
		// 4.975.
		Vector3 scale = gaugeTransform.localScale;
		scale.x = GAUGE_WIDTH_MAX * value;
		gaugeTransform.localScale = scale;

		// ゲージの原点が左端になるようずらす
		Vector3 pos = gaugeTransform.localPosition;
		// Scaling grows about the centre, so shifting by half the width keeps the left edge at
		// -4.975; at progress 0.5, x = -4.975 + 2.4875 = -2.4875.
		pos.x = GAUGE_DEFAULT_POS.x + (scale.x / 2.0f);
		gaugeTransform.localPosition = pos;
	}

	// エラーメッセージを表示する
	private IEnumerator DisplayErrorDialog()
	{
		bool pressOk = false;
		// The background is parented to the dialog below, so destroying the dialog on OK removes
		// it too.
		Transform bg = UtilityManagerScript.Instance.CreateBlackBG(50, 0.9f);

		// アセットバンドルから表示用のプレハブを読み込む
		AssetInformation info = Resources.Load<AssetInformation> ("UI/ui_000003_AssetBundle_Failed");
		// Kept in the dialog field so DisposeObjects can release the reference.
		dialog = this.manager.GetAsset(info);
		while (dialog.Finished == false) { 
			yield return null;
		}

		GameObject prefab = dialog.Asset as GameObject;
		GameObject dialogObject = Instantiate (prefab) as GameObject;
		bg.parent = dialogObject.transform;

		// The OK callback sets pressOk and destroys the dialog, which ends the wait loop below.
		ButtonScript okButton = dialogObject.transform.FindChild ("OK").gameObject.GetComponent<ButtonScript> ();
		okButton.Callback = () => {
			pressOk = true;
			Destroy(dialogObject);
			dialogObject = null;
		};

		TextMesh textMesh = dialogObject.transform.FindChild("Text").gameObject.GetComponent<TextMesh>();
		// Japanese text is shown only for the ja_JP device language; every other language gets
		// English.
		if(SystemLanguageManager.GetDeviceLanguage() == "ja_JP")
		{
			textMesh.text = "次回起動時に音楽データを再ダウンロードします。";
		} else
		{
			textMesh.text = "The music files will be \nre-downloaded the next time the app is started.";
		}
		textMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		// Waits one frame at a time until OK is pressed; returning lets the caller retry the
		// failed phase.
		while(true)
		{
			if(pressOk == true)
			{
				break;
			}

			yield return null;
		}
	}
}
