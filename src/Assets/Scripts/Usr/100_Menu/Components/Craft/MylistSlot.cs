/*
 * Drives one mylist cell showing the saved craft at its slot index. UpdateSlot reads that entry
 * from CraftDataManager and either blanks the cell through NoneData or sets background, thumbnail,
 * clear mark and a star gauge or number according to the page's display mode, with the thumbnail
 * filled in by the SetThumbnail coroutine. Pressing the cell loads craft data and moves to the
 * craft scene for published entries, or opens a detail dialog otherwise. The delete toggle is
 * shown and reset by the page's delete-edit mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using jp.co.lanvivia.physics.craft.webapi;
using jp.co.lanvivia.physics.craft.define;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// MylistSlot.cs
	/// マイリスト：スロット
	/// </summary>
	public class MylistSlot : MonoBehaviour
	{

		// MARK: - Variables

		[SerializeField]
		private Button m_Button;                        /// <summary> ボタン                                    </summary>
		[SerializeField]
		private Image m_ButtonImage;                    /// <summary> ボタン画像                                </summary>
		[SerializeField]
		private Image m_ThumbnailImage;					/// <summary> サムネイル画像                            </summary>
		[SerializeField]
		private Image m_ClearedImage;                   /// <summary> クリア済み画像                            </summary>
		[SerializeField]
		private Text m_IndexText;                       /// <summary> インデックステキスト                      </summary>
        [SerializeField]
        private Text m_ValueText;						/// <summary> 数値テキスト                              </summary>
		[SerializeField]
		private StarGauge m_Star;						/// <summary> ★ゲージUI                               </summary>
		[SerializeField]
		private Text m_LargeIndexText;					/// <summary> インデックステキスト 大                   </summary>
		[SerializeField]
		private StarGauge m_LargeStar;					/// <summary> ★ゲージUI 大                            </summary>
        [SerializeField]
        private Image m_LargeThumbnailImage;			/// <summary> サムネイル画像 大                         </summary>
		[SerializeField]
		private Image m_LargeClearedImage;				/// <summary> クリア済み画像 大                         </summary>
        [SerializeField]
		private GameObject m_DefaultContent;			/// <summary> 表示コンテンツ 標準                       </summary>
		[SerializeField]
		private GameObject m_LargeContent;				/// <summary> 表示コンテンツ 大                         </summary>
		[SerializeField]
		private GameObject m_Connecting;                /// <summary> 見た目表示用ローディングアイコン          </summary>
		[SerializeField]
		private GameObject m_LargeConnecting;           /// <summary> 見た目表示用ローディングアイコン 大       </summary>

        /// <summary>
        /// Zero-based index into the mylist, also used to pick the background sprite.
        /// </summary>
        private int m_SlotID;                           /// <summary> 自身のスロットIndex                       </summary>
        /// <summary>
        /// Null when the slot has no saved entry.
        /// </summary>
        private CraftDataInfo m_Info = null;			/// <summary> 自身の保存データ                          </summary>
		[SerializeField]
        private Toggle m_DeleteCheckToggle;             /// <summary> 削除フラグを切り替えるトグル              </summary>
		[SerializeField]
		private Image m_DeleteCheckBG;					/// <summary> m_DeleteCheckToggleの背景                 </summary>
		[SerializeField]
		private Sprite[] m_BackgroundSprites;           /// <summary> 背景スプライト配列                        </summary>
		[SerializeField]
		private Sprite m_NoneBackgroundSprite;          /// <summary> データが無い時の背景スプライト            </summary>
        [SerializeField]
		private Sprite m_ThumbnailDeleted;				/// <summary> サムネイル画像：削除済み                  </summary>
		[SerializeField]
		private Sprite m_ThumbnailPreparation;          /// <summary> サムネイル画像：準備中                    </summary>

        /// <summary>
        /// Last display mode, reused when PushButtonGotoMain refreshes the slot.
        /// </summary>
        private MenuPageMylist.STATE m_State = MenuPageMylist.STATE.DIFFICULTY;					/// <summary> 状態管理                                  </summary>


        // MARK: - Accessor

        /// <summary>
        /// スロットのIndex
        /// </summary>
        public int SlotID { get { return m_SlotID; } }
		public CraftDataInfo Info { get { return m_Info; } }
		/// <summary>
		/// SetDeleteCheckEnable resets this to false each time edit mode is entered or left.
		/// </summary>
		public bool IsDeleteCheck { get { return m_DeleteCheckToggle.isOn; } }

        /// <summary>
        /// スロットを初期化
        /// </summary>
        /// <param name="_index"></param>
        public void InitSlot(int _index, MenuPageMylist.STATE _state)
        {
            m_SlotID = _index;
            // Shows the one-based number padded to three digits: index 6 displays "007".
            m_IndexText.text = (m_SlotID + 1).ToString("000");
			m_LargeIndexText.text = m_IndexText.text;
			UpdateSlot (_state);
        }

		/// <summary>
		/// スロットの表示更新
		/// </summary>
		/// <param name="_state">State.</param>
		public void UpdateSlot(MenuPageMylist.STATE _state)
		{
			m_State = _state;
            // 保存されている情報を取得
            m_Info = CraftDataManager.GetMylist(m_SlotID);

            // 空のスロットになにも表示しない
            if (m_Info == null) {
                NoneData();
                return;
            }

            // 表示を有効化
            m_ThumbnailImage.enabled = true;
            m_Button.enabled = true;
            
            // 背景デザインの変更
            m_ButtonImage.sprite = m_BackgroundSprites[m_SlotID % m_BackgroundSprites.Length];

			// サムネイル画像設定
			StartCoroutine (SetThumbnail ());

			// 表示内容の切り替え
			switch (_state) {
			case MenuPageMylist.STATE.DIFFICULTY:
				m_DefaultContent.SetActive (true);
				m_LargeContent.SetActive (false);
				m_ValueText.gameObject.SetActive(false);
				m_Star.gameObject.SetActive(true);
				m_Star.SetLevel(m_Info.Star);
				break;
			case MenuPageMylist.STATE.DOWNLOAD_COUNT:
				m_DefaultContent.SetActive(true);
				m_LargeContent.SetActive(false);
				m_ValueText.gameObject.SetActive(true);
				// "N0" adds the current culture's group separators with no decimals.
				m_ValueText.text = m_Info.DownloadCount.ToString("N0");
				m_Star.gameObject.SetActive(false);
				break;
			case MenuPageMylist.STATE.MYLIST_COUNT:
				m_DefaultContent.SetActive(true);
				m_LargeContent.SetActive(false);
				m_ValueText.gameObject.SetActive(true);
				m_ValueText.text = m_Info.MylistCount.ToString("N0");
				m_Star.gameObject.SetActive(false);
				break;

				// 暫定
			case MenuPageMylist.STATE.CLEAR_RATE:
				m_DefaultContent.SetActive(true);
				m_LargeContent.SetActive(false);
				m_ValueText.gameObject.SetActive(true);
				// Two decimal places followed by a percent sign.
				m_ValueText.text = m_Info.GetClearRate().ToString("N2") + "%";
				m_Star.gameObject.SetActive(false);
				break;
			// The large layout hides the default content, so the value text and small star are
			// left as they were.
			case MenuPageMylist.STATE.LARGE_THUMBNAIL:
				m_DefaultContent.SetActive(false);
				m_LargeContent.SetActive(true);
				m_LargeStar.SetLevel(m_Info.Star);
				break;
			}

			// Clear marks are set on both layouts, whichever one is visible.
			m_ClearedImage.gameObject.SetActive(m_Info.ClearFlag);
			m_LargeClearedImage.gameObject.SetActive(m_Info.ClearFlag);
		}

        /// <summary>
        /// Disables the button so an empty slot cannot be pressed, and hides both loading icons.
        /// </summary>
        private void NoneData()
        {
			m_DefaultContent.SetActive (true);
			m_LargeContent.SetActive (false);
            m_ValueText.gameObject.SetActive(false);
			m_Star.gameObject.SetActive(false);
            m_ThumbnailImage.enabled = false;
            m_Button.enabled = false;
            m_Connecting.SetActive(false);
			m_LargeConnecting.SetActive (false);
			m_ButtonImage.sprite = m_NoneBackgroundSprite;
			m_ClearedImage.gameObject.SetActive (false);
			m_LargeClearedImage.gameObject.SetActive (false);
        }

		/// <summary>
		/// サムネイル画像設定
		/// </summary>
		private IEnumerator SetThumbnail()
		{
			if (m_Info == null) {
				yield break;
			}

			// Deleted and applying entries get fixed placeholder images; any other state uses the
			// entry's own thumbnail.
			switch ((RELEASE_STATE)m_Info.ReleaseStateCurrent) {
			case RELEASE_STATE.DELETED:
				m_ThumbnailImage.color = Color.white;
				m_ThumbnailImage.sprite = m_ThumbnailDeleted;
				m_LargeThumbnailImage.color = Color.white;
				m_LargeThumbnailImage.sprite = m_ThumbnailDeleted;
				break;
			case RELEASE_STATE.APPLYING:
				m_ThumbnailImage.color = Color.white;
				m_ThumbnailImage.sprite = m_ThumbnailPreparation;
				m_LargeThumbnailImage.color = Color.white;
				m_LargeThumbnailImage.sprite = m_ThumbnailPreparation;
				break;
			default:
			// 画像が無い場合は画像が設定されるまで待つ
			if (m_Info.Thumbnail == null) {
				// Polls every frame until the thumbnail arrives; the loading icons stay visible
				// until then.
				yield return new WaitUntil(() => {
					return m_Info.Thumbnail != null;
				});
			}
			m_ThumbnailImage.color = Color.white;
			m_ThumbnailImage.sprite = m_Info.Thumbnail;
			m_LargeThumbnailImage.color = Color.white;
			m_LargeThumbnailImage.sprite = m_Info.Thumbnail;
			break;
			}

			m_Connecting.SetActive (false);
			m_LargeConnecting.SetActive (false);
		}

        /// <summary>
        /// スロット処理：クラフト作品画面へ遷移
        /// </summary>
        public void PushButtonGotoMain()
        {
            SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

			// Only published entries open the craft scene; other states show the detail dialog.
			switch ((RELEASE_STATE)m_Info.ReleaseStateCurrent) {
			case RELEASE_STATE.PUBLISHED:
				// Stores the zero-based slot index.
				SceneStraideData.SelectSaveSlotID = m_SlotID;
				SceneStraideData.SelectCraftDataInfo = m_Info;
				SceneStraideData.IsShowingDetailDialog = false;
				m_Info.LoadCraftData (( _isData, _errorCode) => {
					if (_isData) {
						StartCoroutine (GotoCraftScene ());
					} else if (_errorCode == QCraftWebApiErrorCode.ERROR_BAD_REQUEST) {
						m_Info.LoadDetailData ((_f) => {
							if (_f) {
								UpdateSlot (m_State);
								SubDialogManager.StartDialogNoCraftData(() => {});
							}
						});
					}
				});
				break;
			default:
				SceneStraideData.SelectCraftDataInfo = m_Info;
				DialogManager.StartDialogCraftDataDetail (0, false);
				break;
			}
        }

        private IEnumerator GotoCraftScene()
        {
			// Blocks input, waits, closes header and menu, waits again, then fades out and loads
			// the craft scene.
			MainMenuManager.IsMoveScene = true;
			EventSystemMonitor.SetActive (false);
			yield return new WaitForSeconds(0.25f);

			MainMenuHeader.CloseHeader ();
			MainMenuManager.CloseMenu ();
            yield return new WaitForSeconds(0.15f);

            SceneStraideData.NextMenuPage = MENU_PAGE.CRAFT;
			SceneStraideData.SelectCraftDataInfo = m_Info;          // マイリスト作品詳細で“遊ぶ”を押下されたときに該当の作品ページが表示されるように

			FadeManager.StartFadeOut (() => UnityEngine.SceneManagement.SceneManager.LoadScene("03_CraftPhysics"));
        }


		// MARK: - UI Event

		public void SetDeleteCheckEnable(bool enable)
		{
			// An empty slot never shows its toggle.
			if (m_Info == null) {
				enable = false;
			}
			// Unchecked on both enable and disable so earlier choices do not carry over.
			m_DeleteCheckToggle.isOn = false;
			m_DeleteCheckToggle.gameObject.SetActive(enable);
		}

		public void OnChangeDeleteCheckToggle(bool value)
		{
			// Shows the toggle background while the slot is checked.
			m_DeleteCheckBG.enabled = value;
		}

    }
}
