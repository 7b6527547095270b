/*
 * Shows the details of the craft held in SceneStraideData.SelectCraftDataInfo in a dialog with
 * three tabbed panels (information, review, relation), and handles the user's presses. Init
 * renders whatever the CraftDataInfo already holds, then asks it to reload its details and renders
 * again on success. Follow changes and a failed play attempt also reload and re-render this way.
 * UpdateData picks one of three layouts by release state: deleted, applying, or any other state,
 * which shows live statistics and loads thumbnails through coroutines. Buttons call the connection
 * manager or open other dialogs, and reopening after a vote or report passes on the current tab
 * index and scene-origin flag. On close the large thumbnail is released, the share image file is
 * deleted and an optional caller action runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using jp.co.lanvivia.physics.craft.webapi;

namespace jp.co.lanvivia.physics.craft
{
    public class DialogCraftDataDetail : DialogBase
    {
        [SerializeField]
        Text m_TitleText = default;
        [SerializeField]
        Text m_CreatorText = default;

        [SerializeField]
        Text m_TagText = default;
        [SerializeField]
        StarGauge m_DifficultyGauge = default;

        [SerializeField]
        Image m_ThumbnailImage = default;
        [SerializeField]
        GameObject m_Connecting = default;

        [SerializeField]
        Button m_PlayButton = default;
        [SerializeField]
        Button m_MylistButton = default;
        [SerializeField]
        Button m_LikeButton = default;
        [SerializeField]
        Button m_FollowOnButton = default;
        [SerializeField]
        Button m_FollowOffButton = default;

        [SerializeField]
        GameObject m_Information = default;
        [SerializeField]
        Text m_InformationCommentText = default;
        [SerializeField]
        Text m_InformationIdText = default;
        [SerializeField]
        Text m_InformationDateText = default;
        [SerializeField]
        Text m_InformationCreatorText = default;
        [SerializeField]
        Text m_InformationTagText = default;

        [SerializeField]
        Text m_InformationMylistCountText = default;
        [SerializeField]
        Text m_InformationPlayCountText = default;
        [SerializeField]
        Text m_InformationClearRateText = default;
        [SerializeField]
        Text m_InformationLikeCountText = default;

        [SerializeField]
        StarGauge m_InformationDifficultyGauge = default;
        [SerializeField]
        Text m_InformationCraftVersionText = default;

        [SerializeField]
        Scrollbar m_InformationScrollbar = default;

        [SerializeField]
        Image m_InformationThumbnailImage = default;
        [SerializeField]
        GameObject m_InformationConnecting = default;
        [SerializeField]
        Button m_InformationShareButton = default;

        [SerializeField]
        GameObject m_Review = default;
        [SerializeField]
        Text m_ReviewLikeCountText = default;
        [SerializeField]
        Text m_ReviewDifficultyVoteSumText = default;
        /// <summary>
        /// One slider per difficulty level; each value is that level's share of all votes in the
        /// 0–1 range, filled from StarCountList by UpdateData.
        /// </summary>
        [SerializeField]
        Slider[] m_ReviewDifficultyVotes = default;

        [SerializeField]
        Scrollbar m_ReviewScrollbar = default;

        [SerializeField]
        Button m_ReviewVoteButton = default;

        [SerializeField]
        Button m_ReviewReportButton = default;

        [SerializeField]
        Button m_ReviewMailButton = default;

        [SerializeField]
        GameObject m_Relation = default;

        /// <summary>
        /// Tab toggles indexed by m_CurrentMenuIndex, whose values 0, 1 and 2 are set by the
        /// information, review and relation toggle handlers respectively.
        /// </summary>
        [SerializeField]
        Toggle[] m_MenuToggles = default;
        /// <summary>
        /// Tab to select when the dialog opens; also passed on when this dialog is reopened after a
        /// vote or report so the same tab comes back.
        /// </summary>
        int m_CurrentMenuIndex = 0;

        /// <summary>
        /// File name under Application.persistentDataPath for the PNG handed to sharing; the name
        /// is fixed, so each share overwrites the previous file, and ClosedProcess deletes it.
        /// </summary>
        public const string SHARE_THUMB_PATH = "tmp_craft_share_thumbnail.png";

        /// <summary>
        /// Placeholder thumbnails shown instead of loaded images for deleted and applying crafts.
        /// </summary>
        [SerializeField]
        private Sprite m_ThumbnailDeleted = default;

        [SerializeField]
        Sprite m_ThumbnailPreparation = default;

        /// <summary>
        /// Craft whose details are shown; copied from the shared SceneStraideData selection in
        /// Init, so that selection must be set before Init runs.
        /// </summary>
        CraftDataInfo m_CraftDataInfo;

        /// <summary>
        /// True when opened from the physics scene; hides the play button and is forwarded when the
        /// dialog is reopened.
        /// </summary>
        bool m_IsFromPyhsicsScene;

        /// <summary>
        /// Optional action run at the end of ClosedProcess, after the large thumbnail and share
        /// file are cleaned up.
        /// </summary>
        Action m_CloseAfterProcess = null;

        /// <summary>
        /// Optional action run just before the fade-out to the play scene, and only after the craft
        /// data loads successfully.
        /// </summary>
        Action m_PlayBeforeProcess = null;

        /// <summary>
        /// Renders twice: once immediately from cached data, then again when LoadDetailData reports
        /// success; a failed reload leaves the first render in place.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // Stretches the dialog to its parent's height while keeping its own width; both this
            // transform and its parent must be RectTransforms.
            var rectTransform = this.transform as RectTransform;
            var parentRectTransform = this.transform.parent as RectTransform;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, parentRectTransform.sizeDelta.y);

            m_CraftDataInfo = SceneStraideData.SelectCraftDataInfo;

            UpdateData();

            m_CraftDataInfo.LoadDetailData(b =>
            {
                if (b)
                {
                    UpdateData();
                }
            });
        }

        /// <summary>
        /// Called again after each successful detail reload, so it sets every field it touches each
        /// time rather than relying on earlier state. It returns without changes when no craft is
        /// held.
        /// </summary>
        void UpdateData()
        {
            if (m_CraftDataInfo == null)
            {
                return;
            }

            // Exactly one follow button is active: the off button while FollowFlag is false, the
            // on button once it is true.
            if (m_CraftDataInfo.FollowFlag == false)
            {
                m_FollowOffButton.gameObject.SetActive(true);
                m_FollowOnButton.gameObject.SetActive(false);
            }
            else
            {
                m_FollowOffButton.gameObject.SetActive(false);
                m_FollowOnButton.gameObject.SetActive(true);
            }

            // ReleaseStateCurrent is cast to RELEASE_STATE; only DELETED and APPLYING get their
            // own layouts, and any other value falls to the live layout.
            switch ((RELEASE_STATE)m_CraftDataInfo.ReleaseStateCurrent)
            {
                // Deleted craft: still shows the stored title, counts and vote spread, but swaps
                // in the deleted placeholder thumbnail and disables mylist, like, share and every
                // review action.
                case RELEASE_STATE.DELETED:
                    m_TitleText.text = m_CraftDataInfo.CraftTitle;
                    m_CreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_TagText.text = m_CraftDataInfo.GetTagName();
                    m_DifficultyGauge.SetLevel(m_CraftDataInfo.Star);

                    m_MylistButton.interactable = false;
                    m_LikeButton.interactable = false;

                    // The placeholder is set directly, so the connecting indicator is hidden here
                    // instead of by a thumbnail coroutine.
                    m_ThumbnailImage.color = Color.white;
                    m_ThumbnailImage.sprite = m_ThumbnailDeleted;
                    m_Connecting.SetActive(false);

                    m_InformationCommentText.text = "この問題は削除されました。";
                    m_InformationIdText.text = "No. " + m_CraftDataInfo.CraftID;
                    m_InformationDateText.text = m_CraftDataInfo.CreatedAt.ToString("yyyy/MM/dd HH:mm:ss");
                    m_InformationCreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_InformationTagText.text = m_CraftDataInfo.GetTagName() + "シリーズ";

                    // N0 formats with the current culture's group separators and no decimals, e.g.
                    // 12345 → "12,345" under en-US; N2 keeps two decimals, e.g. a clear rate of
                    // 37.5 → "37.50%".
                    m_InformationMylistCountText.text = m_CraftDataInfo.MylistCount.ToString("N0");
                    m_InformationPlayCountText.text = m_CraftDataInfo.PlayedCount.ToString("N0");
                    m_InformationClearRateText.text = m_CraftDataInfo.GetClearRate().ToString("N2") + "%";
                    m_InformationLikeCountText.text = m_CraftDataInfo.ThumbsUpCount.ToString("N0");

                    m_InformationDifficultyGauge.SetLevel(m_CraftDataInfo.Star);
                    m_InformationCraftVersionText.text = m_CraftDataInfo.CraftAppVersion;

                    m_InformationThumbnailImage.color = Color.white;
                    m_InformationThumbnailImage.sprite = m_ThumbnailDeleted;
                    m_InformationConnecting.SetActive(false);

                    m_InformationShareButton.interactable = false;

                    m_ReviewLikeCountText.text = m_CraftDataInfo.ThumbsUpCount.ToString("N0") + " 件";
                    // Total votes across all levels; each slider gets its level's count divided by
                    // this total, e.g. StarCountList {2, 3, 5} gives a total of 10 and values 0.2,
                    // 0.3, 0.5. With no votes every slider is set to 0 instead of dividing by
                    // zero.
                    var deletedTotal = m_CraftDataInfo.StarCountList.Sum();
                    m_ReviewDifficultyVoteSumText.text = "評価件数 " + deletedTotal.ToString("N0") + " 件";
                    for (var i = 0; i < m_ReviewDifficultyVotes.Length; i++)
                    {
                        if (deletedTotal == 0)
                        {
                            m_ReviewDifficultyVotes[i].value = 0;
                        }
                        else
                        {
                            m_ReviewDifficultyVotes[i].value = (float)m_CraftDataInfo.StarCountList[i] / (float)deletedTotal;
                        }
                    }
                    m_ReviewVoteButton.interactable = false;
                    m_ReviewReportButton.interactable = false;
                    m_ReviewMailButton.interactable = false;
                    break;

                // Applying craft: the statistics are replaced with dashes, both difficulty gauges
                // are set to 0 and the vote spread is zeroed. Mylist stays available unless
                // already registered, while like, share and review actions are disabled.
                case RELEASE_STATE.APPLYING:
                    m_TitleText.text = m_CraftDataInfo.CraftTitle;
                    m_CreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_TagText.text = m_CraftDataInfo.GetTagName();
                    m_DifficultyGauge.SetLevel(0);

                    m_MylistButton.interactable = !m_CraftDataInfo.MylistFlag;
                    m_LikeButton.interactable = false;

                    m_ThumbnailImage.color = Color.white;
                    m_ThumbnailImage.sprite = m_ThumbnailPreparation;
                    m_Connecting.SetActive(false);

                    m_InformationCommentText.text = "この問題は準備中の問題です。\nしばらくお待ちください。\nマイリストにご登録いただければ「公開」後すぐにプレイが可能です。";
                    m_InformationIdText.text = "No. " + m_CraftDataInfo.CraftID;
                    m_InformationDateText.text = m_CraftDataInfo.CreatedAt.ToString("yyyy/MM/dd HH:mm:ss");
                    m_InformationCreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_InformationTagText.text = m_CraftDataInfo.GetTagName() + "シリーズ";

                    m_InformationMylistCountText.text = "------";
                    m_InformationPlayCountText.text = "------";
                    m_InformationClearRateText.text = "------";
                    m_InformationLikeCountText.text = "------";

                    m_InformationDifficultyGauge.SetLevel(0);
                    m_InformationCraftVersionText.text = m_CraftDataInfo.CraftAppVersion;

                    m_InformationThumbnailImage.color = Color.white;
                    m_InformationThumbnailImage.sprite = m_ThumbnailPreparation;
                    m_InformationConnecting.SetActive(false);

                    m_InformationShareButton.interactable = false;

                    m_ReviewLikeCountText.text = "0 件";
                    m_ReviewDifficultyVoteSumText.text = "評価件数 0 件";
                    for (var i = 0; i < m_ReviewDifficultyVotes.Length; i++)
                    {
                        m_ReviewDifficultyVotes[i].value = 0;
                    }
                    m_ReviewVoteButton.interactable = false;
                    m_ReviewReportButton.interactable = false;
                    m_ReviewMailButton.interactable = false;
                    break;

                // Any other state shows live data: mylist and like are enabled only if not already
                // done, and the thumbnails arrive asynchronously through the two coroutines, so
                // each UpdateData call here starts another pair.
                default:
                    m_TitleText.text = m_CraftDataInfo.CraftTitle;
                    m_CreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_TagText.text = m_CraftDataInfo.GetTagName();
                    m_DifficultyGauge.SetLevel(m_CraftDataInfo.Star);

                    StartCoroutine(SetThumbnail());
                    m_MylistButton.interactable = !m_CraftDataInfo.MylistFlag;
                    m_LikeButton.interactable = !m_CraftDataInfo.ThumbsUpFlag;

                    m_InformationCommentText.text = m_CraftDataInfo.Description;
                    m_InformationIdText.text = "No. " + m_CraftDataInfo.CraftID;
                    m_InformationDateText.text = m_CraftDataInfo.CreatedAt.ToString("yyyy/MM/dd HH:mm:ss");
                    m_InformationCreatorText.text = m_CraftDataInfo.CraftUserName;
                    m_InformationTagText.text = m_CraftDataInfo.GetTagName() + "シリーズ";

                    m_InformationMylistCountText.text = m_CraftDataInfo.MylistCount.ToString("N0");
                    m_InformationPlayCountText.text = m_CraftDataInfo.PlayedCount.ToString("N0");
                    m_InformationClearRateText.text = m_CraftDataInfo.GetClearRate().ToString("N2") + "%";
                    m_InformationLikeCountText.text = m_CraftDataInfo.ThumbsUpCount.ToString("N0");

                    m_InformationDifficultyGauge.SetLevel(m_CraftDataInfo.Star);
                    m_InformationCraftVersionText.text = m_CraftDataInfo.CraftAppVersion;

                    // GetThumbnailLarge is called before SetThumbnailLarge starts waiting on
                    // ThumbnailLarge, which ClosedProcess later releases.
                    m_CraftDataInfo.GetThumbnailLarge();
                    StartCoroutine(SetThumbnailLarge());
                    // Sharing is enabled even before the large thumbnail arrives; in that case
                    // CreateShareImage returns an empty path.
                    m_InformationShareButton.interactable = true;

                    m_ReviewLikeCountText.text = m_CraftDataInfo.ThumbsUpCount.ToString("N0") + " 件";
                    // Same vote-share computation as the deleted branch, including the zero-total
                    // guard.
                    var total = m_CraftDataInfo.StarCountList.Sum();
                    m_ReviewDifficultyVoteSumText.text = "評価件数 " + total.ToString("N0") + " 件";
                    for (var i = 0; i < m_ReviewDifficultyVotes.Length; i++)
                    {
                        if (total == 0)
                        {
                            m_ReviewDifficultyVotes[i].value = 0;
                        }
                        else
                        {
                            m_ReviewDifficultyVotes[i].value = (float)m_CraftDataInfo.StarCountList[i] / (float)total;
                        }
                    }

                    m_ReviewVoteButton.interactable = true;
                    m_ReviewReportButton.interactable = true;
                    m_ReviewMailButton.interactable = true;
                    break;
            }
        }

        /// <summary>
        /// Waits, checking once per frame through WaitUntil, until the craft's small thumbnail is
        /// non-null, then shows it and hides the connecting indicator; while Thumbnail stays null
        /// the coroutine does not finish.
        /// </summary>
        IEnumerator SetThumbnail()
        {
            if (m_CraftDataInfo == null)
            {
                yield break;
            }
            if (m_CraftDataInfo.Thumbnail == null)
            {
                yield return new WaitUntil(() => m_CraftDataInfo.Thumbnail != null);
            }

            m_ThumbnailImage.color = Color.white;
            m_ThumbnailImage.sprite = m_CraftDataInfo.Thumbnail;
            m_Connecting.SetActive(false);
        }
        /// <summary>
        /// Same as SetThumbnail, but for the large thumbnail on the information panel.
        /// </summary>
        IEnumerator SetThumbnailLarge()
        {
            if (m_CraftDataInfo == null)
            {
                yield break;
            }
            if (m_CraftDataInfo.ThumbnailLarge == null)
            {
                yield return new WaitUntil(() => m_CraftDataInfo.ThumbnailLarge != null);
            }

            m_InformationThumbnailImage.color = Color.white;
            m_InformationThumbnailImage.sprite = m_CraftDataInfo.ThumbnailLarge;
            m_InformationConnecting.SetActive(false);
        }
        /// <summary>
        /// Selects the saved tab by turning on its toggle, and moves both scrollbars to value 1,
        /// one end of their 0–1 range.
        /// </summary>
        protected override void OpenedProcess()
        {
            base.OpenedProcess();

            m_MenuToggles[m_CurrentMenuIndex].isOn = true;

            m_InformationScrollbar.value = 1;
            m_ReviewScrollbar.value = 1;
        }

        /// <summary>
        /// Each tab handler shows or hides its panel and records its index only when becoming
        /// visible, so the toggle being switched off cannot overwrite the index set by the one
        /// switched on.
        /// </summary>
        public void OnToggleChangeInformation(bool _visible)
        {
            m_Information.SetActive(_visible);
            if (_visible)
            {
                m_CurrentMenuIndex = 0;
            }
        }

        public void OnToggleChangeReview(bool _visible)
        {
            m_Review.SetActive(_visible);
            if (_visible)
            {
                m_CurrentMenuIndex = 1;
            }
        }

        public void OnToggleChangeRelation(bool _visible)
        {
            m_Relation.SetActive(_visible);
            if (_visible)
            {
                m_CurrentMenuIndex = 2;
            }
        }

        /// <summary>
        /// Loads the full craft data before leaving: on success it runs m_PlayBeforeProcess, sets
        /// IsShowingDetailDialog and fades out to the 03_CraftPhysics scene. A bad-request error
        /// reloads the details, re-renders and shows the no-data sub-dialog, but only if that
        /// reload succeeds; other errors do nothing.
        /// </summary>
        public void OnPressPlay()
        {
            m_CraftDataInfo.LoadCraftData((_isData, _errorCode) =>
            {
                if (_isData)
                {
                    if (m_PlayBeforeProcess != null)
                    {
                        m_PlayBeforeProcess();
                    }
                    SceneStraideData.IsShowingDetailDialog = true;
                    FadeManager.StartFadeOut(() => SceneManager.LoadScene("03_CraftPhysics"));
                }
                else if (_errorCode == QCraftWebApiErrorCode.ERROR_BAD_REQUEST)
                {
                    m_CraftDataInfo.LoadDetailData(_f =>
                    {
                        if (_f)
                        {
                            UpdateData();
                            SubDialogManager.StartDialogNoCraftData(() =>
                            {
                            });
                        }
                    });
                }

            });
        }
        /// <summary>
        /// The like button is disabled only after the server reports success, so a failed request
        /// leaves it pressable and shows no dialog.
        /// </summary>
        public void OnPressLike()
        {
            CraftConnectManager.Instance.SendThumbsup(m_CraftDataInfo.CraftID, f =>
            {
                if (f)
                {
                    m_LikeButton.interactable = false;
                    DialogManager.StartDialogCommon("いいねしました。",
                        () =>
                        {
                            // empty
                        },
                        "とじる");
                }
            });
        }

        /// <summary>
        /// The follow change is not applied locally: after the server reports success the details
        /// are reloaded, and UpdateData switches the follow buttons from the new FollowFlag.
        /// </summary>
        public void OnPressFollowRegister()
        {
            CraftConnectManager.Instance.UserFollowRegister(m_CraftDataInfo.CraftUserID, s =>
            {
                if (s == true)
                {
                    m_CraftDataInfo.LoadDetailData(b =>
                    {
                        if (b)
                        {
                            UpdateData();
                        }
                    });
                }
            });
        }
        /// <summary>
        /// Mirror of OnPressFollowRegister for unfollowing.
        /// </summary>
        public void OnPressFollowDelete()
        {
            CraftConnectManager.Instance.UserFollowDelete(m_CraftDataInfo.CraftUserID, s =>
            {
                if (s == true)
                {
                    m_CraftDataInfo.LoadDetailData(b =>
                    {
                        if (b)
                        {
                            UpdateData();
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Adds the craft to the local mylist first and stops if AddMylist returns false. The
        /// button is disabled before the server call to block repeat presses; if the server fails,
        /// the local entry is removed and the button re-enabled so local and server state match.
        /// </summary>
        public void OnPressMylist()
        {
            if (CraftDataManager.AddMylist(m_CraftDataInfo))
            {
                m_MylistButton.interactable = false;
                CraftConnectManager.Instance.RegisterMylist(m_CraftDataInfo.CraftID, f =>
                {
                    if (f)
                    {
                        DialogManager.StartDialogCommon("マイリストに登録しました。",
                            () =>
                            {
                                // empty
                            },
                            "とじる");
                    }
                    else
                    {
                        CraftDataManager.RemoveMylist(m_CraftDataInfo);
                        m_MylistButton.interactable = true;
                    }
                });
            }
        }

        /// <summary>
        /// Writes the large thumbnail to a PNG file and hands its path to the share image selector
        /// before opening the post layer; the path is empty when the large thumbnail has not
        /// loaded.
        /// </summary>
        public void OnPressShare()
        {
            var path = CreateShareImage();
            SNSQuestionShareImageSelector.filePath = path;

            SNSPostLayer.Instance.Open();
        }

        /// <summary>
        /// Opens the vote dialog with a callback that reopens this detail dialog on the same tab
        /// and with the same scene-origin flag, and hides the list ad.
        /// </summary>
        public void OnPressDifficultyVote()
        {
            DialogManager.StartDialogDifficultyVote(() =>
            {
                DialogManager.StartDialogCraftDataDetail(m_CurrentMenuIndex, m_IsFromPyhsicsScene);
                MainMenuListAdLayer.Instance.SetAdVisibility(false);
            });
        }
        public void OnPressFavorite()
        {

        }

        /// <summary>
        /// Same reopen callback as OnPressDifficultyVote, used with the report dialog.
        /// </summary>
        public void OnPressReport()
        {
            DialogManager.StartDialogSendReport(() =>
            {
                DialogManager.StartDialogCraftDataDetail(m_CurrentMenuIndex, m_IsFromPyhsicsScene);
                MainMenuListAdLayer.Instance.SetAdVisibility(false);
            });
        }

        /// <summary>
        /// Builds a mailto URL whose body carries the device UUID, app and OS details, platform
        /// name, and the craft title and ID, then hands it to Application.OpenURL.
        /// </summary>
        public void OnPressMail()
        {
            var apiHeader = new WebApiCommonHeader();

            // The platform name AppPass is shown with a space inserted; any other name is used
            // unchanged.
            var plotformName = apiHeader.PlatformName == "AppPass" ? "App Pass" : apiHeader.PlatformName;
            var toAddress = "support@qcraft.example";
            var subject = "[Q]Craftの不具合報告";
            var body =
                "お問い合わせ内容:" + "\n\n\n\n" +
                "以下はそのまま送信してください" + "\n" +
                "UUID:" + QCraftWebApiPreference.UUID + "\n" +
                "App Version:" + apiHeader.AppVersion + "\n" +
                "Platform:" + plotformName + "\n" +
                "OS:" + apiHeader.OsName + "\n" +
                "OS Version:" + apiHeader.OsVersion + "\n" +
                "Device Name:" + apiHeader.DeviceName + "\n" +
                "Title:" + m_CraftDataInfo.CraftTitle + "\n" +
                "Craft ID:" + m_CraftDataInfo.CraftID
                ;
            // Subject and body are percent-encoded so that spaces, newlines, ampersands and
            // non-ASCII text survive in the URL, e.g. a space becomes %20 and a newline %0A.
            subject = Uri.EscapeDataString(subject);
            body = Uri.EscapeDataString(body);

            Application.OpenURL("mailto:" + toAddress + "?subject=" + subject + "&body=" + body);
        }

        /// <summary>
        /// Sets the tab that OpenedProcess selects; only a value set before OpenedProcess runs
        /// takes effect there.
        /// </summary>
        public void SetStartMenuId(int _startMenuId)
        {
            m_CurrentMenuIndex = _startMenuId;
        }

        /// <summary>
        /// Stores the origin flag and hides the play button when the dialog is opened from the
        /// physics scene.
        /// </summary>
        public void SetFromPhysicsScene(bool _fromPhysicsScene)
        {
            m_IsFromPyhsicsScene = _fromPhysicsScene;
            m_PlayButton.gameObject.SetActive(!m_IsFromPyhsicsScene);
        }

        public void SetCloseAfterProcess(Action _process)
        {
            m_CloseAfterProcess = _process;
        }

        /// <summary>
        /// Releases the large thumbnail and deletes the share PNG before running the caller's close
        /// action, so that action runs after the cleanup.
        /// </summary>
        protected override void ClosedProcess()
        {
            base.ClosedProcess();

            m_CraftDataInfo.ReleaseThumbnailLarge();
            DisposeShareImage();

            if (m_CloseAfterProcess != null)
            {
                m_CloseAfterProcess();
            }
        }

        public void SetPlayBeforeProcess(Action _process)
        {
            m_PlayBeforeProcess = _process;
        }

        /// <summary>
        /// Encodes the sprite's whole texture as PNG and overwrites the fixed share file; returns
        /// string.Empty without writing when ThumbnailLarge is null. EncodeToPNG needs a readable
        /// texture.
        /// </summary>
        private string CreateShareImage()
        {
            if (m_CraftDataInfo.ThumbnailLarge == null)
            {
                return string.Empty;
            }

            var imgPath = Path.Combine(Application.persistentDataPath, SHARE_THUMB_PATH);
            File.WriteAllBytes(imgPath, m_CraftDataInfo.ThumbnailLarge.texture.EncodeToPNG());
            return imgPath;
        }

        /// <summary>
        /// Removes the share PNG if present; File.Exists covers the case where the dialog closes
        /// without anything having been shared.
        /// </summary>
        private void DisposeShareImage()
        {
            var imgPath = Path.Combine(Application.persistentDataPath, SHARE_THUMB_PATH);
            if (File.Exists(imgPath))
            {
                File.Delete(imgPath);
            }
        }
    }
}
