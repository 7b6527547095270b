/*
 * Drives the result dialog: it shows a bottom banner ad, handles the result buttons, and shares a
 * clear message built from the current stage and question. Messages go to Twitter, LINE or the
 * platform share sheet. Tweeting runs as a coroutine that checks connectivity, waits a bounded
 * number of frames for authorization and for the screenshot file, then posts the message with the
 * file's bytes. Each share path that reaches its post call then calls
 * GameData.SNSShareUnlockCheck. Closing hides the ad and asks the game layer to close the dialog,
 * and the hidden ad is shown again on the next initialization.
 */
using System;
using System.Collections;
using System.IO;
using jp.co.zenvelia.physics.util;
using jp.co.zenvelia.share;
using jp.co.lanvivia.ad;
using jp.co.lanvivia.physics.data;
using UnityEngine;

//************************************************************************************************
//リザルトダイアログのコントロールクラスです
//************************************************************************************************
public class ResultDialogScript : MonoBehaviour
{
    /// <summary>
    /// Selects the message template in CommonCreateSNSString. UNKNOWN has no template and yields an
    /// empty string.
    /// </summary>
    private enum SNSKind
    {
        FACEBOOK,
        TWITTER,
        LINE,
        MORE,
        UNKNOWN
    }

    public GameObject m_TryMeObject;

    private ViewAd m_BottomBanner = null;

    void Start()
    {
        // The try-me object is hidden when the dialog starts.
        this.m_TryMeObject.SetActive(false);
    }

    void Update()
    {

    }

    public void ResultDialogInitialize()
    {
        // The banner is created only once, so its scale and alignment are set only on the first
        // call. Later calls just show the existing instance again.
        if (m_BottomBanner != null)
        {
            m_BottomBanner.Show();
            return;
        }
        string adId = "Q_Result_Banner";
        m_BottomBanner = AdManager.Instance.CreateViewAd(adId);
        m_BottomBanner.Load();
        m_BottomBanner.Show();
        m_BottomBanner.SetScale(AdUtility.CalcBottomAdScale(m_BottomBanner));
        m_BottomBanner.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);
    }

    /// <summary>
    /// Only hides the banner and keeps the instance so ResultDialogInitialize can reuse it.
    /// </summary>
    private void DisposeAd()
    {
        if (m_BottomBanner != null)
        {
            m_BottomBanner.Hide();
        }
    }
    //************************************************************************************************
    // ボタン押下時処理
    //************************************************************************************************
    public void ButtonFunction(ButtonScript.ButtonLabel _label)
    {
        switch (_label)
        {
            //ツイートリザルトボタン
            case ButtonScript.ButtonLabel.RESULT_TWEET:

                //SNS用スクリーンショット取る為にボタン押下判定無効化
                SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

                //スクリーンショット送信
                StartCoroutine("TweetWithScreenshot");
                break;

            case ButtonScript.ButtonLabel.RESULT_LINE:
                //ラインシェア
                PostLine();
                break;

            //次の問題ボタン
            case ButtonScript.ButtonLabel.RESULT_CLOSE:
                //描画停止中は有効化しない
                if (!SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode)
                {
                    return;
                }
                DisposeAd();
                // Requires an object tagged "game" that carries a GameLayerScript, which performs
                // the actual close.
                GameObject game = GameObject.FindGameObjectWithTag("game");
                GameLayerScript gameLayer = game.GetComponent<GameLayerScript>();
                gameLayer.CloseResultDialog();
                break;

            //FaceBookボタン
            case ButtonScript.ButtonLabel.RESULT_FB:
                break;

            //Moreボタン
            case ButtonScript.ButtonLabel.RESULT_MORE:
                //Moreシェア
                PostMore();
                break;

            default:
                break;
        }
    }

    //************************************************************************************************
    // Twitterへクリアメッセージとリザルトのスクリーンショットを送信（SNS送信に必要なURLもメッセージに付加しています）
    //************************************************************************************************
    private IEnumerator TweetWithScreenshot()
    {
        // When offline, input is re-enabled and an alert is shown before any authorization request
        // is made.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //インターネットに接続されていない場合、アラート表示して入力処理有効化して処理終了
            SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
            SNSManager.AlertView("エラー", SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.ERROR_0));
            yield break;
        }


        //認証を要求する
        SNSManager.OAuthRequest();

        //ユーザによるアクセスを認証できているかどうか
        int timeout = 0;
        // Waits at most 60 frames for access, so the real time limit depends on frame rate (about
        // one second at 60 fps). Input is re-enabled on each waiting frame, so buttons respond
        // while it waits.
        while (!SNSManager.IsAccessTwitter() && timeout < 60)
        {
            SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
            yield return null;
            timeout++;
        }

        // On a timeout nothing is posted and no unlock check runs. Input was already re-enabled
        // inside the loop.
        if (timeout >= 60)
        {
            //タイムアウト時処理スルー
            yield break;
        }

        //スクリーンショットのパスを取得
        string path = SingletonScript<UtilityManagerScript>.Instance.GetScreenShotPath;

        //画像ファイル存在するまで処理抜けない
        timeout = 0;
        // The screenshot file is polled the same way for up to 60 frames, since it may not have
        // been written yet.
        while(!File.Exists(path) && timeout < 60)
        {
            SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
            yield return null;
            timeout++;
        }

        if (timeout >= 60)
        {
            //タイムアウト時処理スルー
            yield break;
        }


        // The whole file is read into memory and passed to PostTweet together with the message and
        // the current language.
        byte[] byt = File.ReadAllBytes(path);

        SNSManager.PostTweet(CommonCreateSNSString(SNSKind.TWITTER), byt, SingletonScript<UtilityManagerScript>.Instance.Language);

        //入力処理有効化
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);

        GameData.SNSShareUnlockCheck();
    }

    //************************************************************************************************
    // Lineへクリアメッセージをスクリーンショット無しで送信
    //************************************************************************************************
    private void PostLine()
    {
        // LINE receives the text only, with no image attached.
        SNSManager.PostLine(CommonCreateSNSString(SNSKind.LINE));

        GameData.SNSShareUnlockCheck();
    }

    //************************************************************************************************
    // Others（share sheetで自由に選ばせてシェアすることが可能）へクリアメッセージとスクリーンショット送信
    //************************************************************************************************
    private void PostMore()
    {
        // The screenshot path is passed as is, without the existence wait used for Twitter.
        DataShareManager.Instance.SharePictureFile(CommonCreateSNSString(SNSKind.MORE), SingletonScript<UtilityManagerScript>.Instance.GetScreenShotPath);

        GameData.SNSShareUnlockCheck();
    }

    //----------------------------------------------------------------------------------------------------------
    // SNS用のメッセージの作成
    //----------------------------------------------------------------------------------------------------------
    private string CommonCreateSNSString(SNSKind _sns)
    {
        //ステージデータ（データ参照用）
        StageComposition.Data Stage = GameData.CurrentStage;

        // Each template carries {KIND} and {IDX} placeholders that are filled in below.
        string SNSText = string.Empty;

        switch (_sns)
        {
            case SNSKind.FACEBOOK:
                SNSText = "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://share.example/fb";
                break;
            case SNSKind.LINE:
                SNSText = "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://share.example/line";
                break;
            case SNSKind.TWITTER:
                SNSText = "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://share.example/tw\n #lanviviaQ";
                break;
            case SNSKind.MORE:
                SNSText = "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://share.example/more";
                break;

            default:
                return string.Empty;
        }

        //表示用の問題番号
        string QNo = Stage.stage.questions[GameData.PlayMenuItemIdx].displayedQuestionId.ToString();
        SNSText = SNSText.Replace("{KIND}", Stage.stage.aliasStageName)
                         .Replace("{IDX}", QNo);

        return SNSText;
    }
}
