/*
 * Runs one question from play to exit as a per-frame state machine held in m_State. In IDLE,
 * Update polls for a cleared question and shows the result sprite, then waits WAIT_CNT frames in
 * WAIT_DEFEAT, then saves and posts progress. Tutorial questions then go straight to CLOSE_DIALOG;
 * others open the result dialog, whose button calls CloseResultDialog and leads on to the rating
 * prompt states. ButtonFunction handles the exit and retry buttons only while IDLE, and sends hint
 * requests through a permission check, a reward video callback and the HINT_MOVIE state.
 * Initialize must run before play, since it resets the state, loads the hint dialog asset and
 * creates the side ads that later steps show and hide.
 */
using UnityEngine;
using System;

using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.manager;

using jp.co.zenvelia.resman.res;

using jp.co.lanvivia.ad;

// ゲーム中処理
class GameLayerScript : LayerBaseScript
{
    /// <summary>ゲーム中の状態</summary>
    public enum State
    {
        /// <summary>待機中</summary>
        IDLE = 0,
        /// <summary>クリア演出待ち</summary>
        WAIT_DEFEAT,
        /// <summary>クリアダイアログ表示待ち</summary>
        WAIT_RESULT_DIALOG,
        /// <summary>ダイアログを閉じる</summary>
        CLOSE_DIALOG,
        /// <summary>レビューダイアログ表示</summary>
        REVIEW_DIALOG,
        /// <summary>レビューダイアログ待ち</summary>
        WAIT_REVIEW_DIALOG,
        /// <summary>ヒント動画再生</summary>
        HINT_MOVIE,
        /// <summary>不明</summary>
        UNKNOWN,
    }

    /// <summary>
    /// Number of counted retries per hint-button animation: HintAnimation plays it on every third
    /// counted call and then starts counting again.
    /// </summary>
    private const int HINT_ANIME_COUNT = 3;

    /// <summary>クリア表示オブジェクト</summary>
    public GameObject m_ResultObject;
    /// <summary>
    /// Field block sprites whose tint is set back to plain white by Initialize and by every retry.
    /// </summary>
    public SpriteRenderer[] m_FieldBlocks;
    /// <summary>
    /// Dialog opened after a non-tutorial clear; WAIT_RESULT_DIALOG lasts until CloseResultDialog
    /// is called.
    /// </summary>
    public ResultDialogScript m_ResultDialogObject;
    /// <summary>
    /// Hidden during the tutorial; its Animator is driven by HintAnimation and set back to idle by
    /// ExitGame.
    /// </summary>
    public GameObject m_HintButton;

    /// <summary>
    /// Current step of the state machine; outside code can only read it through CurrentState.
    /// </summary>
    private State m_State = State.IDLE;
    /// <summary>
    /// Counts Update calls in WAIT_DEFEAT, so the clear effect stays on screen for WAIT_CNT (80)
    /// frames before progress is saved.
    /// </summary>
    private int m_WaitCnt = 0;
    private const int WAIT_CNT = 80;

    /// <summary>
    /// Tap prompt created only for tutorial clears; it is destroyed and set back to null when the
    /// player taps in CLOSE_DIALOG.
    /// </summary>
    private GameObject m_TapScreen = null;

    private GoogleAnalyticsV4 googleAnalytics = null;

    /// <summary>
    /// Loaded in Initialize. While it is null, CreateHintDialog does nothing. ExitGame releases it.
    /// </summary>
    private GameAsset m_HintDialogCanvas;

    /// <summary>
    /// Both side views are created once and then reused by later Initialize calls; they are hidden
    /// and shown, not recreated.
    /// </summary>
    private ViewAd m_LeftAd = null;
    private ViewAd m_RightAd = null;
    
    /// <summary>
    /// Animator state hashes are computed once, so Play does not hash strings on each call; "idle"
    /// is restored on exit and "scale" draws attention to the hint button.
    /// </summary>
    readonly int hashHintIdle = Animator.StringToHash("idle");
    readonly int hashHintAnimation = Animator.StringToHash("scale");
    
    /// <summary>ヒントアニメーション判断用カウント</summary>
    private int m_HintAnimationCount = 0;
    
    /// <summary>
    /// Store page address passed to the rating prompt in the REVIEW_DIALOG state.
    /// </summary>
    const string REVIEW_URL = "https://play.google.com/store/apps/details?id=jp.co.lanvivia.physics";

    /// <summary>
    /// Read-only view of m_State for other scripts; only this class changes the state.
    /// </summary>
    public State CurrentState
    {
        get{
            return m_State;
        }
    }

    /// <summary>
    /// Does nothing beyond the base class; per-question setup is done in Initialize.
    /// </summary>
    protected override void Start ()
    {
        base.Start();
        return;
    }

    /// <summary>
    /// Runs the base update first, then the handler for the current state. WAIT_RESULT_DIALOG has
    /// no work here, because CloseResultDialog moves the state on.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        switch (m_State)
        {
            case State.IDLE:
                // Checked every frame while IDLE. The inner block runs only while the result
                // object is inactive, which Initialize ensures by hiding it.
                if (SingletonScript<QuestionManagerScript>.Instance.IsQuestClear()) {
                if (m_ResultObject.activeInHierarchy == false) {
                
                    //　画面部分のスクリーンショットをアルバムと送信しやすい場所に保存
                    // UIは撮影できない
                    SingletonScript<UtilityManagerScript>.Instance.CaptureScreenshot();
                    m_ResultObject.SetActive(true);

                    // ボタンの押下状態クリア
                    SingletonScript<InputManagerScript>.Instance.ButtonStateClear();
                
                    // 問題解答クリア音
                    SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.CLEAR);

                    // Music is muted during the clear effect and set back to 1 when WAIT_DEFEAT
                    // ends.
                    SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(0);

                    Sprite tmp;
                    // Picks the result sprite by stroke count. A DrawCnt of 0 or 1 gets the "_s"
                    // variant; 2 or more gets the plain one. Array.Find returns null when no
                    // sprite name matches.
                    if (SingletonScript<PhysicsDrawManagerScript>.Instance.DrawCnt <= 1) {
                        tmp = System.Array.Find(SingletonScript<QuestionManagerScript>.Instance.TextSprites,
                                                (Sprite _tmp) => { return _tmp.name == "game_youdidit_s.png"; });
                    } else {
                        tmp = System.Array.Find(SingletonScript<QuestionManagerScript>.Instance.TextSprites,
                                                (Sprite _tmp) => { return _tmp.name == "game_youdidit.png"; });
                    }
                
                    m_ResultObject.SetActive(true);
                    SpriteRenderer sr = m_ResultObject.GetComponent<SpriteRenderer>();
                    sr.sprite = tmp;

                    // Tutorial clears skip the result dialog and wait for a tap in CLOSE_DIALOG,
                    // so a tap prompt is shown instead.
                    if (this.IsTutorial()) {
                        CreateTapScreenObject();
                    }
                }
                
                // Leaving IDLE in the same frame keeps the clear handling and the save below from
                // running again on the next frame.
                m_State = State.WAIT_DEFEAT;

                //　クリア情報を更新
                GameData.SaveClearCnt(
                    GameData.QuestionConsecutiveNumbers,
                    SingletonScript<PhysicsDrawManagerScript>.Instance.DrawCnt);
                }
                break;
            
            case State.WAIT_DEFEAT:
            {
                // One increment per frame. When the count reaches 80 it is reset to 0, ready for
                // the next question.
                m_WaitCnt++;
                if (m_WaitCnt >= WAIT_CNT)
                {
                    m_WaitCnt = 0;
                    // The clear is posted with the same draw count that was saved locally when the
                    // question was solved.
                    SingletonScript<NetworkManagerScript>.Instance.PostCleared(
                        GameData.QuestionConsecutiveNumbers,
                        SingletonScript<PhysicsDrawManagerScript>.Instance.DrawCnt
                    );
                    GameData.EventUpdateFlag = true;

                    // stageUID is 1-based while the flag table is 0-based; for example, stageUID 3
                    // gives stage_idx 2.
                    int stage_idx = GameData.CurrentStage.stage.stageUID - 1;

                    // Only non-tutorial clears count toward the threshold of five that
                    // REVIEW_DIALOG checks.
                    if (!this.IsTutorial()) { 
                        GameData.ReviewCheckCount++;
                    }

                    // Flags are set before Save so that they are written out in the same save.
                    GameData.FlagOn(stage_idx, GameData.PlayMenuItemIdx, GameData.PlayStageIndex, true, true);
                    GameData.Save();

                    SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(1);

                    // Tutorial clears skip both the result dialog and the rating prompt; the
                    // interstitial is shown here only while IsReviewMode is on.
                    if (this.IsTutorial()) {
                        m_State = State.CLOSE_DIALOG;
                        if (GameData.IsReviewMode) {
                            // 最初に表示されるゲームの正解表示後にインタースティシャル広告を表示する
                            string keyname = "Q_Result_Interstitial";
                            AdUtility.ShowInterstitialAd(keyname);
                        }
                    } else {
                        // Switches input to the "DialogButton" layer so that only dialog buttons
                        // respond; CloseResultDialog switches back to "Button".
                        SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("DialogButton");
                        m_ResultDialogObject.ResultDialogInitialize();
                        m_ResultDialogObject.gameObject.SetActive(true);
                        // Adds a dimming background, created with 50 and 0.9f, under the dialog
                        // only when the dialog has no child named BG yet.
                        if (m_ResultDialogObject.transform.FindChild("BG") == null) {
                            SingletonScript<UtilityManagerScript>.Instance.CreateBlackBG(50, 0.9f).parent
                                = m_ResultDialogObject.transform;
                        }
           
                        m_State = State.WAIT_RESULT_DIALOG;
                    }
                }   
            }
                break;
            
            // Left by CloseResultDialog, which the dialog's button handling calls.
            case State.WAIT_RESULT_DIALOG:
            {
                // ダイアログスクリプトのボタンの処理で操作
            }
                break;

            case State.REVIEW_DIALOG:
            {
                // The prompt appears only while IsReviewEnd is 0 and at least five clears have
                // been counted. The counter goes back to 0, so five more clears are needed before
                // it shows again. Otherwise the flow goes straight to CLOSE_DIALOG.
                if (GameData.IsReviewEnd == 0 && GameData.ReviewCheckCount >= 5) {

                    GameData.ReviewCheckCount = 0;

                    // Texts for the main message and the three buttons, in the order the prompt
                    // call takes them, all looked up for the current language.
                    string[] buttonTex = new string[]{
                        StringData.REVIEW_TEXT["MainText"][SingletonScript<UtilityManagerScript>.Instance.Language],
                        StringData.REVIEW_TEXT["Bug"][SingletonScript<UtilityManagerScript>.Instance.Language],
                        StringData.REVIEW_TEXT["Review"][SingletonScript<UtilityManagerScript>.Instance.Language],
                        StringData.REVIEW_TEXT["Close"][SingletonScript<UtilityManagerScript>.Instance.Language]
                    };

                    // The current language is appended to the file name, so each language has its
                    // own prompt file.
                    string fileName = "request_review_dialog" + SingletonScript<UtilityManagerScript>.Instance.Language;
                    SNSManager.ViewReviewDialog(fileName, "[Q] 問い合わせ", "q@support.example", REVIEW_URL, buttonTex);
                   
                    m_State = State.WAIT_REVIEW_DIALOG;

                } else {
                    m_State = State.CLOSE_DIALOG;
                }
            }
                break;

            case State.WAIT_REVIEW_DIALOG:
            {
                // Polled every frame: 0 keeps waiting and any other value closes the prompt. Only
                // the value 2 calls GameData.ReviewEnd, which marks the prompt as finished.
                if (SNSManager.GetReviewDialogState() != 0)
                {
                    if (SNSManager.GetReviewDialogState() == 2)
                    {
                        GameData.ReviewEnd();
                    }
                    
                    m_State = State.CLOSE_DIALOG;
                }
            }
                break;

            case State.CLOSE_DIALOG:
            {
                // 画面のどこかを触って元の画面に戻る。
                if (SingletonScript<InputManagerScript>.Instance.isDown)
                {
                    // The tutorial tap prompt is removed before leaving, and the field is set to
                    // null so it is not destroyed a second time.
                    if (m_TapScreen != null) {
                        Destroy(m_TapScreen);
                        m_TapScreen = null;
                    }
                    this.ExitGame();
                }
            }
                break;
            
                // ヒント動画処理
            case State.HINT_MOVIE:
                // Polled every frame until the hint manager reports an error or the end of
                // playback.
                this.HintMovieExec();
                break;
        }
    }

    /// <summary>初期化処理</summary>
    public override void Initialize()
    {
        // Runs the base setup before the per-question fields below are reset.
        base.Initialize();

        // Restarts the hint animation cycle for each question.
        m_HintAnimationCount = 0;

        //---------------
        // analytics
        GameObject gav4 = GameObject.Find ("GAv4");
        // Finds the analytics object by the name "GAv4". The screen name is 1-based; for example,
        // QuestionConsecutiveNumbers 4 logs "Q.5".
        googleAnalytics = gav4.GetComponent<GoogleAnalyticsV4>();
        googleAnalytics.LogScreen("Q."+(GameData.QuestionConsecutiveNumbers+1));
        //---------------

        // チュートリアル中はヒントボタンを表示しない
        if (GameData.IsTutorial) {
            // Uses GameData.IsTutorial, which is separate from the IsTutorial method used in the
            // clear flow.
            m_HintButton.SetActive(false);
        } else {
            m_HintButton.SetActive(true);
        }

        // Hides the result objects, so the clear check in Update finds the result object inactive
        // and runs its setup once.
        m_ResultObject.SetActive(false);
        m_ResultDialogObject.gameObject.SetActive(false);

        int length = m_FieldBlocks.Length;
        for (int i = 0 ; i < length ; ++i)
        {
            // Sets each block's tint back to plain white.
            m_FieldBlocks[i].color = new Color(1.0f, 1.0f, 1.0f);
        }


        // セーフエリアが被さる部分の処理
        GameObject[] buttonObjects =  GameObject.FindGameObjectsWithTag( "button" );

        length = buttonObjects.Length;
        for (int i = 0 ; i < length ; ++i)
        {
            // Only the exit, retry and hint buttons are adjusted for the safe area.
            if (buttonObjects[i].name == "ExitButton4" ||
                buttonObjects[i].name == "RetryButton4" ||
                buttonObjects[i].name == "HintButton") {

                // On the IsiPhone5 branch, ExitButton4 moves to x 0.9 and the other two to x -0.5.
                // On other devices, x is set to 0 and the collider width to 1.
                float posX = ( buttonObjects[i].name == "ExitButton4") ? 0.9f : -0.5f;
                Transform t = buttonObjects[i].transform;
                if (SingletonScript<UtilityManagerScript>.Instance.IsiPhone5()) {
                    Vector3 p = t.localPosition;
                    p.x = posX;
                    t.localPosition = p;
                } else {
                    BoxCollider2D c = t.GetComponent<BoxCollider2D>();
                    Vector2 s = c.size;
                    s.x = 1f;
                    c.size = s;
                    Vector3 p = t.localPosition;
                    p.x = 0f;
                    t.localPosition = p;
                }
            }
        }

        // BGMを再生

        SingletonScript<SoundManagerScript>.Instance.BGMStop();
        // Stops the old music first, then plays this stage's clip, looked up in the asset cache by
        // displayedStageName.
        StageselectResource res = GameData.GameAssetCacheList.GetData(
            GameData.CurrentStage.stage.displayedStageName);
        SingletonScript<SoundManagerScript>.Instance.BGMPlay(
            (res.gameBgm.Asset as AudioClip));

        
        // 問題をリセット
        SingletonScript<PhysicsDrawManagerScript>.Instance.Reset();

        // ゲーム中の処理を初期化
        m_State = State.IDLE;
        // State and wait counter are reset so a replayed question starts in IDLE with a fresh
        // frame count.
        m_WaitCnt = 0;

        // 広告
        InitializeAd();

        // ロード
        AssetLoadManager assetLoadManager = AssetLoadManager.Instance;

        // The hint dialog asset may come back null; CreateHintDialog checks for that before use.
        AssetInformation textureInfoCanvas = SystemAssets.GetUIInfo(SystemAssetsEnum.UI.HintDialogCanvas);
        this.m_HintDialogCanvas = assetLoadManager.GetAsset(textureInfoCanvas);
    }

    /// <summary>
    /// ボタンが押された時の処理
    /// </summary>
    public void ButtonFunction(ButtonScript.ButtonLabel _label)
    {
        // ボタンの機能
        switch (_label)
        {
            // ゲームを終了してメニュー画面へ
            case ButtonScript.ButtonLabel.GAME_EXIT:
            {
                // 待機状態の場合のみ終了処理を行う
                if (m_State != State.IDLE) {
                    // Exit is ignored outside IDLE, so it cannot cut into the clear sequence or a
                    // hint movie.
                    return;
                }

                ExitGame();
            }
                break;

            // リトライ
            case ButtonScript.ButtonLabel.GAME_RESET:
            {
                // 待機状態の場合のみリトライ処理を行う
                if (m_State != State.IDLE) {
                    return;
                }

                // Retry with animation, so it counts toward the hint-button animation.
                this.Reset();
            }
                break;

            case ButtonScript.ButtonLabel.GAME_NEXT:
            {
            }
                break;

            case ButtonScript.ButtonLabel.GAME_HINT:
            {
               // With a hint movie ready, the dialog flow starts. Without one, a notice is shown,
               // and CommonDialogMode blocks drawing and normal buttons until OK is pressed.
               if (GameData.CurrentStage.stage.hintMovieIsReady) {
                    CreateHintDialog();
                } else {
                    string text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.HintMovieNotSupportError);
                    CommonDialogMode(true);
                    SingletonScript<UtilityManagerScript>.Instance.CreateCommonDialogCanvas(text, "OK", () => {
                        CommonDialogMode(false);
                    }, 26, false);
                }
            }
                break;
        }
    }

    /// <summary>ヒントダイアログ生成関数</summary>
    private void CreateHintDialog()
    {
        // No hints once the question is cleared or while ClearCountListener does not allow a
        // reset.
        if (SingletonScript<QuestionManagerScript>.Instance.IsQuestClear()
            || !ClearCountListener.IsEnableReset) {
            return;
        }

        if (null == this.m_HintDialogCanvas) {
            return;
        }

        // Clears the field before the hint without counting toward the hint-button animation.
        this.Reset (false);

        StageComposition.Data data = GameData.CurrentStage;

        // ビデオ再生権利判断
        if (! GameData.CheckHintWatchFlag((int)data.stage.questions[GameData.PlayMenuItemIdx].questionUID-1)) {

            // The player does not yet have the right to watch this hint. The dialog's confirm
            // action plays the reward video; cancel only restores input.
            CommonDialogMode(true);

            // Instantiates a copy of the loaded prefab; the dialog script is found at
            // BlackBG/DialogRoot inside it.
            GameObject HintDialogCanvas = (GameObject)Instantiate(this.m_HintDialogCanvas.Asset as GameObject);
            HintMovieDialogScript dialog = HintDialogCanvas.transform.FindChild("BlackBG/DialogRoot")
                .GetComponent<HintMovieDialogScript>();
            dialog.RegisterButtonAction(() => {
                CommonDialogMode(false);
                this.PlayHintMovie();
            }, () => {
                CommonDialogMode(false);
            });
            
        } else {
            // すでに再生権があるならそのまま再生
            SingletonScript<NetworkManagerScript>.Instance.ShowConnectView();
            // The right has already been earned, so the movie starts without a reward video.
            // HintMovieExec hides the connection view again when the movie ends or fails.
            this.StartHintMovieExec();
        }
    }

    /// <summary>
    /// コモンダイアログ表示のモード化
    /// </summary>
    /// <param name="_isOn">If set to <c>true</c> 押下不可にする.</param>
    private void CommonDialogMode(bool _isOn)
    {
        // true moves input to "COMMON_DIALOG_LAYER" and turns drawing off; false moves input back
        // to "Button" and turns drawing on. Each true call must be matched by a false call, or the
        // game stays locked.
        if (_isOn) {
            SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("COMMON_DIALOG_LAYER");
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = false;
        } else {
            SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
        }
    }

    /// <summary>ヒントビデオを再生する</summary>
    private void PlayHintMovie(){
        
        StageComposition.Data data = GameData.CurrentStage;

        // Music is muted for the video. It is set back to 1 by the failure dialog's OK or by
        // HintMovieExec.
        SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(0);

        // The outcome arrives in RewardVideoResultCallback.
        SingletonScript<RewardVideoManagerScript>.Instance.PlayRewardVideo(RewardVideoResultCallback);
    }
    
    /// <summary>
    /// リワード動画処理コールバック
    /// </summary>
    /// <param name="_result">表示処理結果</param>
    /// <param name="_msg">動画視聴動作メッセージ</param>
    public void RewardVideoResultCallback(bool _result, string _msg){
        
        // On success, the hint movie starts after a one-second WaitForSeconds. On failure, the
        // message from the video manager is shown and input is restored when OK is pressed.
        if (_result) {
            SingletonScript<UtilityManagerScript>.Instance.WaitFunctionCall(this.StartHintMovieExec, new WaitForSeconds(1), true, false);
        } else {
            // 動画の動作処理失敗なら、失敗の旨をダイアログで表示
            CommonDialogMode(true);
            SingletonScript<UtilityManagerScript>.Instance.CreateCommonDialogCanvas(_msg, "OK",
                                                                                    () => {
                                                                                        SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(1);
                                                                                        CommonDialogMode(false);
                                                                                    }, 26, false);
        }
    }

    /// <summary>ヒント動画の再生処理開始</summary>
    private void StartHintMovieExec()
    {

        // Turns drawing off, enters HINT_MOVIE, starts the download and hides the ads.
        // HintMovieExec turns drawing back on and shows the ads again when playback ends or fails.
        SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = false;
        m_State = State.HINT_MOVIE;
        SingletonScript<HintMovieManagerScript>.Instance.StartMoveDownload();

        DisposeAd();
    }
    
    /// <summary>ヒント動画再生実行処理(常駐)</summary>
    private void HintMovieExec()
    {
        // 再生可能状態確認
        if (SingletonScript<HintMovieManagerScript>.Instance.GetState() == HintMovieManagerScript.HINT_MOVE_STATE.DOWNLOAD) {
            // While downloading, and for any manager state other than ERROR or END, the game stays
            // in HINT_MOVIE and polls again next frame.
            return;
        }
        
        // エラーステータス、再生終了ステータスならゲームシーン再生前に戻す
        if (SingletonScript<HintMovieManagerScript>.Instance.GetState() == HintMovieManagerScript.HINT_MOVE_STATE.ERROR) {
            // On error, returns to IDLE and restores drawing, music and ads; no watch right is
            // recorded.
            SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
            m_State = State.IDLE;

            SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(1);
            ShowAd();
            Debug.Log("Hint Movie Error... ");
            return;
        }
        
        if (SingletonScript<HintMovieManagerScript>.Instance.GetState() == HintMovieManagerScript.HINT_MOVE_STATE.END) {
            StageComposition.Data data = GameData.CurrentStage;
            // Records the watch right under the same index (questionUID minus 1) that
            // CreateHintDialog checks, so later hint requests for this question skip the dialog.
            GameData.HintWatch((int)data.stage.questions[GameData.PlayMenuItemIdx].questionUID-1);

            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
            SingletonScript<HintMovieManagerScript>.Instance.Reset();
            SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
            
            m_State = State.IDLE;
            
            SingletonScript<SoundManagerScript>.Instance.SetBGMVolume(1);
            ShowAd();
            
            return;
        }
    }
    
    /// <summary>リザルトダイアログを閉じて、リザルトレイヤーへ</summary>
    public void CloseResultDialog()
    {
        // Puts input back on the normal "Button" layer and hides the dialog. After the
        // interstitial, the next Update moves into the rating prompt check.
        SingletonScript<InputManagerScript>.Instance.ChangeCheckLayer("Button");
        m_ResultDialogObject.gameObject.SetActive(false);

        // 最初に表示されるゲームの正解表示後にインタースティシャル広告を表示する
        string keyname = "Q_Result_Interstitial";
        AdUtility.ShowInterstitialAd(keyname);

        m_State = State.REVIEW_DIALOG;
    }

    /// <summary>
    /// タップ画面オブジェクトを生成
    /// </summary>
    private void CreateTapScreenObject() {
        // The sprite is found by name in SystemSprites. Sorting order 40 and y -3 place it below
        // the center of the screen.
        const string PATH = "tapscreen.png";
        
        m_TapScreen = new GameObject("TAP_SCREEN");
        SpriteRenderer sr = m_TapScreen.AddComponent<SpriteRenderer> ();
        sr.sprite = System.Array.Find (SingletonScript<UtilityManagerScript>.Instance.SystemSprites,
                                       (Sprite _sprite) => { return _sprite.name.Equals (PATH); });
        sr.sortingOrder = 40;
        m_TapScreen.transform.position = new Vector3 (0.0f, -3.0f, 0.0f);
    }

    /// <summary>
    ///  問題リセット
    /// </summary>
    /// <param name="_anime">アニメーションをさせるか</param>
    private void Reset(bool _anime = true)
    {
        // Retry is ignored once the question is cleared or while ClearCountListener does not allow
        // a reset.
        if (SingletonScript<QuestionManagerScript>.Instance.IsQuestClear()
            || !ClearCountListener.IsEnableReset) {
            return;
        }

        // 現在のフィールドから要素の削除
        // 紙との接触やステートをリセット
        int length = m_FieldBlocks.Length;
        for (int i = 0 ; i < length ; ++i)
        {
            // Sets the block tints back to white before the question and the drawing are reset.
            m_FieldBlocks[i].color = new Color(1.0f, 1.0f, 1.0f);
        }

        // 問題再起動
        SingletonScript<QuestionManagerScript>.Instance.Reset();
        // 手書きのリセット
        SingletonScript<PhysicsDrawManagerScript>.Instance.Reset();
        // ヒントアニメーション
        if (_anime) {
            // Only animated retries move the hint-button counter forward.
            this.HintAnimation();
        }
    }

    /// <summary>ゲームを抜ける</summary>
    private void ExitGame()
    {
        // ビューの解放
        DisposeAd();

        // ヒントダイアログの解放
        AssetLoadManager assetLoadManager = AssetLoadManager.Instance;
        // ReleaseAssetRef's return value replaces the field, and the null check avoids releasing
        // it twice.
        if (this.m_HintDialogCanvas != null) {
            this.m_HintDialogCanvas = assetLoadManager.ReleaseAssetRef(this.m_HintDialogCanvas);
        }

        // ヒントアニメーション
        Animator animator = m_HintButton.GetComponent<Animator>();
        // Sets the hint button back to its idle animation so it does not carry over to the next
        // question.
        animator.Play(hashHintIdle);

        // スクリーンショットを消す
        SingletonScript<UtilityManagerScript>.Instance.DeleteCaptureScreenshot();

        // 生成したオブジェクトを再達する
        SingletonScript<ObjectPoolManagerScript>.Instance.ClearCheckObject();
        // 問題の開放処理
        SingletonScript<QuestionManagerScript>.Instance.ClearQuestion();
        // 重力を戻す
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.DEFAULT);
        // 問題選択レイヤーへ戻る
        SingletonScript<LayerManagerScript>.Instance.SetNextLayer(
            LayerManagerScript.MainLayer.QUESTION_SELECT
        );
    }

    /// <summary>
    /// ヒントアニメーション
    /// </summary>
    private void HintAnimation() {

        // Stages without a hint movie never animate the button or count retries.
        if (!GameData.CurrentStage.stage.hintMovieIsReady) {
            return;
        }
        
        // Counter trace: the first two calls raise it to 1 and 2 and return; the third reaches 3,
        // resets it to 0 and plays the animation.
        m_HintAnimationCount++;
        if (HINT_ANIME_COUNT > m_HintAnimationCount) {
            return;
        }
        
        m_HintAnimationCount = 0;
        // ヒントアニメーション
        Animator animator = m_HintButton.GetComponent<Animator>();
        animator.Play(hashHintAnimation);
    }

    /// <summary>
    /// チュートリアルかどうか.
    /// </summary>
    /// <returns>チュートリアルならtrue</returns>
    private bool IsTutorial() {
        // A question counts as tutorial when its stage is the tutorial stage and PlayMenuItemIdx
        // is at most the tutorial count; for example, with count 2, items 0 to 2 qualify.
        TutorialInformation data = StageCompositionManager.Instance.compositionData.tutorial;
        return (GameData.CurrentStage.stage.stageUID == data.stage.stageUID && GameData.PlayMenuItemIdx <= data.count);
    }


    /// <summary>広告の初期化処理</summary>
    private void InitializeAd() {

        // 生成済みなら再利用
        if (m_RightAd != null && m_LeftAd != null) {
            // Reused views are loaded and shown again. The left view's scale and position are
            // recomputed with the flag true only outside the tutorial.
            m_LeftAd.Load();
            m_RightAd.Load();
            m_RightAd.Show();
            m_LeftAd.Show();

            if (!GameData.IsTutorial) {
                this.m_LeftAd.SetScale(AdUtility.CalcGameSideAdScale(m_LeftAd, true));
                this.m_LeftAd.Position = AdUtility.CalcGameSideAdPosition(m_LeftAd, true);
            }

            return;
        }

        // 左側のビューを生成
        this.m_LeftAd = AdManager.Instance.CreateViewAd("Q_InGame_Vertical_Left");
        this.m_LeftAd.Load();

        // In the tutorial, the left view takes the scale and y position computed with false, but
        // the x position computed with true. Outside the tutorial it uses true for both.
        if (GameData.IsTutorial) {
            this.m_LeftAd.SetScale(AdUtility.CalcGameSideAdScale(m_LeftAd, false));
            Vector2 pos = AdUtility.CalcGameSideAdPosition(m_LeftAd, false);
            pos.x = AdUtility.CalcGameSideAdPosition(m_LeftAd, true).x;
            this.m_LeftAd.Position = pos;
        } else {
            this.m_LeftAd.SetScale(AdUtility.CalcGameSideAdScale(m_LeftAd, true));
            this.m_LeftAd.Position = AdUtility.CalcGameSideAdPosition(m_LeftAd, true);
        }

        // 右側のビューを生成
        this.m_RightAd = AdManager.Instance.CreateViewAd("Q_InGame_Vertical_Right");
        this.m_RightAd.Load();
        // The right view always uses false for both scale and position.
        this.m_RightAd.SetScale(AdUtility.CalcGameSideAdScale(m_RightAd, false));
        this.m_RightAd.Position = AdUtility.CalcGameSideAdPosition(m_RightAd, false);

        // Shows both views once they are created and placed.
        this.ShowAd();
    }
    
    /// <summary>広告を表示</summary>
    private void ShowAd() {
        // The null checks let this run even before InitializeAd has created the views.
        if (m_LeftAd != null) {
            m_LeftAd.Show();
        }
        
        if (m_RightAd != null) {
            m_RightAd.Show();
        }
    } 
    
    /// <summary>広告を非表示</summary>
    private void DisposeAd() {
        // Only hides the views and keeps them, so InitializeAd can reuse them for the next
        // question.
        if (m_LeftAd != null) {
            m_LeftAd.Hide();
        }
        
        if (m_RightAd != null) {
            m_RightAd.Hide();
        }
    }   
}
