/*
 * A single row of a craft ranking list. Create stores the row number and CraftDataInfo, fills the
 * text fields and star gauge, and starts a coroutine that picks the thumbnail. Release blanks the
 * fields and drops the data. The play button passes the data to RankingManager. The detail button
 * hides the list ads and opens the detail dialog; when the dialog closes, ShowAds may show an
 * interstitial and then shows the list ads again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
    public class RankingCraftItem : MonoBehaviour
    {
        [SerializeField] public Text noText;
        [SerializeField] public Text dateText;
        [SerializeField] public Text itemTagText;
        [SerializeField] public Text titleText;
        [SerializeField] public Text playCountText;
        [SerializeField] public Text mylistCountText;
        [SerializeField] public Text likeCountText;
        [SerializeField] public Image thumbnail;
        [SerializeField] public StarGauge starGauge;
        [SerializeField] public GameObject connecting;

        private CraftDataInfo data = null;
        /// <summary>
        /// This reads through data, so it can only be used after Create and before Release, which
        /// sets data to null.
        /// </summary>
        public int CraftID { get { return data.CraftID; } }
        private int no;
        public int No { get { return no; } }

        [SerializeField] public Sprite thumbnailDeleted;
        [SerializeField] public Sprite thumbnailPreparation;

        /// <summary>
        /// 生成した時の初期化
        /// </summary>
        /// <param name="data"></param>
        public void Create(int no, CraftDataInfo data)
        {
            this.data = data;
            this.no = no;
            this.noText.text = no.ToString();
            // The date is built as month/day, a Japanese day-of-week name in parentheses, then
            // hour and minute. For example, 14:05 on 3 March gives "03/03(", the day name, then ")
            // 14:05".
            this.dateText.text = data.CreatedAt.ToString("MM/dd") + "(" + DateTimeExtention.GetDayOfWeekJP(data.CreatedAt) + ") " + data.CreatedAt.ToString("HH:mm");
            this.itemTagText.text = data.GetTagName();
            this.titleText.text = data.CraftTitle;
            // Under an English culture, a play count of 12345 and a clear rate of 37.5 give
            // "12,345 (37.50%)".
            this.playCountText.text = data.PlayedCount.ToString("N0") + " (" + data.GetClearRate().ToString("N2") + "%)";
            this.mylistCountText.text = data.MylistCount.ToString("N0");
            this.likeCountText.text = data.ThumbsUpCount.ToString("N0");
            this.starGauge.SetLevel(data.Star);

            // The thumbnail is set in a coroutine on this component, so Create can return while
            // the row waits for its image.
            StartCoroutine(SetThumbnail());
        }

        private IEnumerator SetThumbnail()
        {
            if (data == null) yield break;

            // Deleted and applying crafts get a fixed placeholder sprite at once. Every other
            // state uses the downloaded thumbnail. In every case the connecting indicator is
            // hidden when the switch ends.
            switch ((RELEASE_STATE)data.ReleaseStateCurrent)
            {
                case RELEASE_STATE.DELETED:
                    this.thumbnail.color = Color.white;
                    this.thumbnail.sprite = thumbnailDeleted;
                    break;
                case RELEASE_STATE.APPLYING:
                    this.thumbnail.color = Color.white;
                    this.thumbnail.sprite = thumbnailPreparation;
                    break;
                default:
                    // If the image is not ready yet, the row shows the connecting indicator.
                    // WaitUntil then checks every frame until data.Thumbnail is set by other code.
                    if (this.data.Thumbnail == null)
                    {
                        //取得中を表示する
                        connecting.SetActive(true);

                        //  ダウンロード完了まで待機
                        yield return new WaitUntil(() => this.data.Thumbnail != null);
                    }

                    //ダウンロードした画像を適用する
                    this.thumbnail.color = Color.white;
                    this.thumbnail.sprite = this.data.Thumbnail;
                    break;
            }


            //取得中表示を非表示
            this.connecting.SetActive(false);
        }

        public void Release()
        {
            data = null;
            no = 0;
            this.noText.text = string.Empty;
            this.dateText.text = string.Empty;
            this.itemTagText.text = string.Empty;
            this.titleText.text = string.Empty;
            this.playCountText.text = string.Empty;
            this.mylistCountText.text = string.Empty;
            this.likeCountText.text = string.Empty;
            this.starGauge.SetLevel(0);
            // The image is turned black with no sprite. The white colour is only set again when
            // SetThumbnail applies a sprite.
            this.thumbnail.color = Color.black;
            this.thumbnail.sprite = null;
        }

        /// <summary>
        /// プレイボタンを押した
        /// </summary>
        public void OnPressPlay()
        {
            RankingManager.OnPressPlay(this.data);
        }

        /// <summary>
        /// 詳細ボタンを押された
        /// </summary>
        public void OnPressDetail()
        {
            // List ads stay hidden while the detail dialog is open. The dialog's close callback
            // calls ShowAds, which shows them again.
            MainMenuListAdLayer.Instance.SetAdVisibility(false);
            SceneStraideData.SelectCraftDataInfo = this.data;
            DialogManager.StartDialogCraftDataDetail(0, false
                , () =>
                {
                    ShowAds();
                }
                , null);
        }

        /// <summary>
        /// 詳細から戻って来た時にインタースティシャル広告を表示
        /// </summary>
        private void ShowInterstitialAd()
        {
            // With int arguments this returns a whole number from 0 to 99. So a probability of 30
            // matches the values 0 to 30, which is a 31% chance.
            float rand = UnityEngine.Random.Range(0, 100);
            if (rand <= AdUtility.CRAFT_DETAIL_CLOSED_AD_PROBABILITY)
            {
                AdUtility.ShowInterstitialAd("Craft_Detail_Closed_Interstitial");
            }
        }

        /// <summary>
        /// 広告を表示させる
        /// </summary>
        public void ShowAds()
        {
            // 詳細から戻って来た時にインタースティシャル広告を表示
            ShowInterstitialAd();

            // The list ads are shown again after the interstitial request, whether or not an
            // interstitial was shown.
            MainMenuListAdLayer.Instance.SetAdVisibility(true);
        }
    }
}
