/*
 * Runs the ranking screen. Each tab state fetches pages of craft summaries through
 * CraftConnectManager and turns them into RankingCraftItem rows and native ad rows under one
 * scroll content, keeping the More button, the loading row and a bottom ad at the end of that
 * content. ChangeState clears the list and requests offset 0. OnPressMore requests from
 * m_CurrentRankingNo. Both feed AddRankingList, which appends rows and trims the oldest beyond
 * 100. m_IsLoading blocks new requests until the pending callback runs. OnPressPlay stores a
 * snapshot in SceneStraideData that Start later rebuilds through Restoration.
 */
using jp.co.lanvivia.ad;
using jp.co.lanvivia.physics.common;
using jp.co.lanvivia.physics.craft.definekey;
using jp.co.lanvivia.physics.craft.define;
using jp.co.lanvivia.physics.craft.webapi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	public class RankingManager : MonoBehaviour
	{
		// ------------------------------------------------ Constant field

		private const string		CRAFT_PAGE						= "http://games.example/dispatch/app/android/q/qcraft";

		/// <summary>
		/// １度にダウンロードするアイテム数
		/// </summary>
		private const int		MAX_DOWNLOAD_ITEM_PER_ONCE		= 20;

		/// <summary>
		/// １ページに表示するクラフトの最大数
		/// </summary>
		private const int		MAX_ITEM_PER_PAGE				= 100;

		/// <summary>
		/// Set in Awake; the static entry points OnPressMenuItem and OnPressPlay reach the screen
		/// through it.
		/// </summary>
		private static RankingManager		m_Instance;

		/// <summary>
		/// The Inspector value is the first tab loaded when no saved snapshot exists, and
		/// OnPressMore uses the current value to choose which request to repeat.
		/// </summary>
		[SerializeField]
		private RANKING_STATE			m_State;

		[SerializeField]
		private RankingMenuItem[]		m_MenuItemList;

		[SerializeField]
		private RectTransform				m_RankingContent;

		/// <summary>
		/// Hidden while a request is pending and shown again, moved to the end, once rows are added
		/// or restored.
		/// </summary>
		[SerializeField]
		private RectTransform				m_RankingMoreButton;

		[SerializeField]
		private RectTransform				m_RankingConnectingItem;

		/// <summary>
		/// ChangeState resets it to 1.0 and Restoration reapplies the value saved by OnPressPlay.
		/// </summary>
		[SerializeField]
		private Scrollbar			m_RankingScrollbar;

		/// <summary>
		/// ChangeState, OnPressMore and AddRankingList all move this row back to the last sibling
		/// so it stays below the More button and the loading row.
		/// </summary>
		[SerializeField]
		private RectTransform				m_RankingAdBottomItem;

		[SerializeField]
		private GameObject			m_RankingView;

		[SerializeField]
		private GameObject			m_SearchDescriptionView;

		/// <summary>
		/// Both open and close make the panel non-interactive at the start of the slide, so its
		/// controls take no input while it moves.
		/// </summary>
		[SerializeField]
		private CanvasGroup			m_SearchOptionCanvasGroup;

		/// <summary>
		/// 検索オプションのマスクをする
		/// </summary>
		[SerializeField]
		private RectTransform			m_SearchOptionTransform;

		[SerializeField]
		private GameObject			m_SearchOptionOpenButton;

		/// <summary>
		/// 検索オプションを開くボタンのテキスト
		/// </summary>
		[SerializeField]
		private Text				m_SearchOptionOpenButtonText;

		[SerializeField]
		private GameObject			m_CraftView;

		[SerializeField]
		private Text				m_HeaderText;

		[SerializeField]
		private Text				m_HeaderSortText;

		[SerializeField]
		private Text				m_HeaderSortLabelText;
	
		[SerializeField]
		private RankingSearchOption	m_SearchOption;

		// 検索キーワード
		[SerializeField]
		private InputField			m_SearchInputField;

		// ------------------------------------------------ Private filed

		// ランキングで所有しているクラフトアイテム
		private List<RankingCraftItem>	m_CraftItemList;

		// 現在どのくらいアイテムを作ったか
		private int							m_CurrentRankingNo;

		// 表示されている広告リスト
		private Dictionary<int, GameObject>	m_AdItemList;

		// 解放されたクラフトアイテム
		private Stack<RankingCraftItem>		m_ReleasedCraftItemStack;

		// データ取得中か
		private bool						m_IsLoading;


		// ------------------------------------------------ Accesser

		public static RankingManager		Instance								{ get { return m_Instance; } }


		// ------------------------------------------------ Public method

		public enum RANKING_STATE
		{
			PICKUP,         // Pick Up
			NEW,            // 新着
			OLD,            // 過去
			ALL,            // みんなのクラフト(全体ランキング)
			SEARCH,         // 検索
			SEARCH_LIST,    // 検索結果
			FAVORIT,        // 気になるクラフト
			CRAFT,          // クラフトを投稿する
			FOLLOW,         // お気に入り作者の新着作品
		}

		// ------------------------------------------------ Private method

		// ランキングクラフトアイテムのリスト画面
		private void Awake()
		{
			// The collections are created here, before Start, because both Restoration and
			// ChangeState begin with ClearRankingList, which iterates them.
			m_Instance = this;
	
			m_CraftItemList					= new List<RankingCraftItem>();
			m_AdItemList					= new Dictionary<int, GameObject>();
			m_ReleasedCraftItemStack		= new Stack<RankingCraftItem>();
		}

		private void Start()
		{
			// A saved ID list, written by OnPressPlay, makes the screen rebuild the previous
			// listing instead of requesting a first page.
			if(SceneStraideData.PrevRankingList != null)
			{
				StartCoroutine(Restoration());
			}
			else
			{
				ChangeState(m_Instance.m_State);
			}

			// ランキングの一番下にもNativeAdを出します
			m_RankingAdBottomItem.gameObject.GetComponent<NativeAd>().CreateNativeAd();
		}

		public static void OnPressMenuItem(RANKING_STATE state)
		{
			// Returns without effect when no manager has woken yet.
			if(m_Instance == null) return;

			m_Instance.ChangeState(state);
		}

		// 前回の状態に復元する
		private IEnumerator Restoration()
		{
			// Rebuilds from saved IDs without calling CraftConnectManager, so m_IsLoading is not
			// set and RankingSortManager.CurrentDateTime keeps the value used for the earlier
			// pages.
			m_State		= (RANKING_STATE)SceneStraideData.PrevRankingState;
			OnPressSearchOptionClose();

			for(int i = 0; i < m_MenuItemList.Length; ++i)
			{
				m_MenuItemList[i].SetCurrent(m_State);
			}

			// Pools any rows on screen and zeroes the counter before it is re-derived below.
			ClearRankingList();

			// The panel and header setup mirrors ChangeState without starting a request; OLD,
			// FAVORIT and CRAFT have no case, so the panels are left as they are.
			switch(m_State)
			{
			case RANKING_STATE.PICKUP:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "おすすめのクラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				break;

			case RANKING_STATE.NEW:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "24時間以内の新着クラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				break;

			case RANKING_STATE.ALL:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "これまでのクラフトをランキング表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				break;

			case RANKING_STATE.SEARCH:
				m_RankingView.SetActive(false);
				m_SearchDescriptionView.SetActive(true);
				m_SearchOptionOpenButton.SetActive(true);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "クラフトの検索をおこないます";
				m_HeaderSortText.text	= string.Empty;
				m_HeaderSortLabelText.gameObject.SetActive(false);
				break;

			case RANKING_STATE.SEARCH_LIST:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(true);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "検索結果を表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				break;
			
			case RANKING_STATE.FOLLOW:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(true);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "お気に入り作者のクラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				break; 
			}

			// アイテムを作る
			m_CurrentRankingNo		= SceneStraideData.PrevCurrentRankingNo - SceneStraideData.PrevRankingList.Length;
			// The counter starts at the saved total minus the saved row count, so numbering
			// resumes where it was. With a saved total of 120 and 100 IDs it starts at 20, the
			// rows get 21 to 120, and the next More request uses offset 120.
			for(int i = 0; i < SceneStraideData.PrevRankingList.Length; ++i)
			{
				CraftDataInfo		info			= CraftDataManager.GetCraftDataInfo(SceneStraideData.PrevRankingList[i], false);
				info.GetThumbnail();
				RankingCraftItem	craftItemObj;

				// A pooled row is reused when one exists; SetAsLastSibling places it after rows
				// already added in this pass, the same spot a new row takes when SetParent appends
				// it.
				if(m_ReleasedCraftItemStack.Count > 0)
				{
					var item						= m_ReleasedCraftItemStack.Pop();
					item.gameObject.SetActive(true);
					item.gameObject.transform.SetAsLastSibling();
					craftItemObj					= item;
				}
				else
				{
					GameObject			itemObject		= Instantiate(Resources.Load("Prefab/01_Menu/Ranking/RankingCraftItem")) as GameObject;
					craftItemObj						= itemObject.GetComponent<RankingCraftItem>();

					itemObject.transform.SetParent(m_RankingContent, false);
				}

				craftItemObj.Create(m_CurrentRankingNo + 1, info);
				m_CurrentRankingNo					++;

				m_CraftItemList.Add(craftItemObj);

				if(SceneStraideData.PrevRankingAdList.Contains(m_CurrentRankingNo + 1))
				{
					GameObject	adObject		= Instantiate(Resources.Load("Prefab/99_NativeAd/CraftNativeAd")) as GameObject;
					adObject.transform.SetParent(m_RankingContent, false);
					adObject.GetComponent<NativeAd>().CreateNativeAd();
					m_AdItemList.Add(m_CurrentRankingNo, adObject);
				}
			}

			// No request is pending after a restore, so the More button is shown at once and the
			// loading row is hidden.
			m_RankingMoreButton.gameObject.SetActive(true);
			m_RankingMoreButton.transform.SetAsLastSibling();
			m_RankingConnectingItem.gameObject.SetActive(false);
			m_RankingAdBottomItem.transform.SetAsLastSibling();

			// １フレーム待ってからスクロールをセットする
			yield return null;
			// Set one frame later so the layout has sized the rebuilt content; a value set in the
			// same frame would apply to the old content height.
			m_RankingScrollbar.value	= SceneStraideData.PrevRrankingScrollbarValue;
		}

		/// <summary>
		/// Resets the list for a tab and requests its first page from offset 0. While a request is
		/// pending, tab presses, reloads and sort changes are dropped, not queued.
		/// </summary>
		private void ChangeState(RANKING_STATE _state)
		{
			if(m_IsLoading) return;

			m_State						= _state;

			// The loading row replaces the More button until AddRankingList swaps them back.
			m_RankingMoreButton.gameObject.SetActive(false);
			m_RankingConnectingItem.gameObject.SetActive(true);
			m_RankingConnectingItem.SetAsLastSibling();
			m_RankingAdBottomItem.transform.SetAsLastSibling();

			OnPressSearchOptionClose();
			m_RankingScrollbar.value	= 1.0f;

			foreach(var item in m_MenuItemList)
			{
				item.SetCurrent(_state);
			}
			ClearRankingList();

			// 現在の時間を設定
			RankingSortManager.CurrentDateTime					= DateTime.Now.ToUnixTime();

			// The time stamped just above goes with the first page, and every OnPressMore call
			// reuses it until the next state change, so all pages of one listing share one time
			// reference.
			switch(_state)
			{
			case RANKING_STATE.PICKUP:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "おすすめのクラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				m_IsLoading				= true;
				// The sort ID is sent plus one, and the order is sent as 1 for ascending or 2 for
				// descending; every request in this class and in OnPressMore uses the same
				// encoding.
				CraftConnectManager.Instance.GetPickup(0, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					// Cleared whether or not data arrived, so a null response does not block later
					// requests.
					m_IsLoading			= false;
				});
				break;
				
			case RANKING_STATE.NEW:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "24時間以内の新着クラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				m_IsLoading				= true;
				CraftConnectManager.Instance.GetNewArrival(0, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;
				
			case RANKING_STATE.ALL:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "これまでのクラフトをランキング表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				m_IsLoading				= true;
				CraftConnectManager.Instance.GetRanking(0, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;
			
			// The search tab shows only the description panel and sends no request, so m_IsLoading
			// stays false.
			case RANKING_STATE.SEARCH:
				m_RankingView.SetActive(false);
				
				m_SearchDescriptionView.SetActive(true);
				m_SearchOptionOpenButton.SetActive(true);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "クラフトの検索をおこないます";
				m_HeaderSortText.text	= string.Empty;
				m_HeaderSortLabelText.gameObject.SetActive(false);
				break;
			
			case RANKING_STATE.SEARCH_LIST:
				{
					// An empty or all-space keyword falls back to the SEARCH tab. The recursive
					// call builds that tab, and the return skips the rest of this case.
					string			searchText	= m_SearchInputField.text.Trim();
					if(string.IsNullOrEmpty(searchText))
					{
						ChangeState(RANKING_STATE.SEARCH);
						return;
					}
					else
					{
						// Terms are split on single spaces, so "red car" becomes two terms;
						// OnPressMore sends the same terms for later pages.
						RankingSortManager.CurrentSearchTarget
							= searchText.Split(' ');
					}

					m_RankingView.SetActive(true);
					m_SearchDescriptionView.SetActive(false);
					m_SearchOptionOpenButton.SetActive(true);
					m_CraftView.SetActive(false);
					m_HeaderText.text		= "検索結果を表示しています";
					m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
					m_HeaderSortLabelText.gameObject.SetActive(true);

					m_SearchOption.SetFilterList();
					m_IsLoading				= true;
					CraftConnectManager.Instance.GetSearch(m_SearchOption.GetTargetID(), RankingSortManager.CurrentSearchTarget, 0, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, 
						RankingFilterManager.FilterList, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
					{
						if(_response != null)
						{
							AddRankingList(_response);
						}
						m_IsLoading				= false;
					});
				}
				break;
			
			// The posting view replaces the list, and no request is made.
			case RANKING_STATE.CRAFT:
				m_RankingView.SetActive(false);

				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(true);
				m_HeaderText.text		= string.Empty;
				m_HeaderSortText.text	= string.Empty;
				m_HeaderSortLabelText.gameObject.SetActive(false);
				break;
			
			case RANKING_STATE.FOLLOW:
				m_RankingView.SetActive(true);
				m_SearchDescriptionView.SetActive(false);
				m_SearchOptionOpenButton.SetActive(false);
				m_CraftView.SetActive(false);
				m_HeaderText.text		= "お気に入り作者のクラフトを表示しています";
				m_HeaderSortText.text	= RankingSortManager.GetSortDisplayString();
				m_HeaderSortLabelText.gameObject.SetActive(true);
				m_IsLoading				= true;
				CraftConnectManager.Instance.GetFollowList(0, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading				= false;
				});
				break;
			}
		}

		// もっとみるが押された時の処理
		public void OnPressMore()
		{
			// Ignored while a request is pending, so rapid taps cannot request the same offset
			// twice.
			if(m_IsLoading) return;

			m_RankingMoreButton.gameObject.SetActive(false);
			m_RankingConnectingItem.gameObject.SetActive(true);
			m_RankingConnectingItem.SetAsLastSibling();
			m_RankingAdBottomItem.transform.SetAsLastSibling();

			// States with no case here make no request.
			switch(m_State)
			{
			case RANKING_STATE.PICKUP:
				m_IsLoading	= true;
				// m_CurrentRankingNo counts the craft rows created since the last clear, trimmed
				// ones included, so it is the server offset of the next page; after three full
				// pages of 20 it is 60.
				CraftConnectManager.Instance.GetPickup(m_CurrentRankingNo, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;

			case RANKING_STATE.NEW:
				m_IsLoading	= true;
				CraftConnectManager.Instance.GetNewArrival(m_CurrentRankingNo, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;
			
			case RANKING_STATE.ALL:
				m_IsLoading	= true;
				CraftConnectManager.Instance.GetRanking(m_CurrentRankingNo, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
					{
						if(_response != null)
						{
							AddRankingList(_response);
						}
						m_IsLoading			= false;
					});
				break;
			
			case RANKING_STATE.SEARCH_LIST:
				m_IsLoading	= true;
				CraftConnectManager.Instance.GetSearch(m_SearchOption.GetTargetID(), RankingSortManager.CurrentSearchTarget, m_CurrentRankingNo, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, 
					RankingFilterManager.FilterList, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;
			
			case RANKING_STATE.FOLLOW:
				m_IsLoading	= true;
				CraftConnectManager.Instance.GetFollowList(m_CurrentRankingNo, MAX_DOWNLOAD_ITEM_PER_ONCE, RankingSortManager.CurrentSortID + 1, RankingSortManager.CurrentOrderAsc ? 1 : 2, RankingSortManager.CurrentDateTime, (List<CraftSummaryData> _response) =>
				{
					if(_response != null)
					{
						AddRankingList(_response);
					}
					m_IsLoading			= false;
				});
				break;
			}
		}

		// クラフトを作るボタンを押した時
		public static void OnPressPlay(CraftDataInfo info)
		{
			// Loads the full craft data first. On success it schedules the play scene and stores
			// the ranking snapshot. On a bad-request error it fetches detail data instead and
			// shows the no-craft-data dialog.
			info.LoadCraftData(delegate(bool _isData, int _errorCode)
				{
					if(_isData)
					{
						SceneStraideData.NextMenuPage					= MENU_PAGE.RANKING;
						SceneStraideData.IsShowingDetailDialog			= false;
						SceneStraideData.SelectCraftDataInfo			= info;
						FadeManager.StartFadeOut(delegate()
						{
							SceneManager.LoadScene("03_CraftPhysics");
						});

						// Start and Restoration read this snapshot when the screen loads again. It
						// keeps IDs, not rows, because a single-mode LoadScene destroys the rows
						// with the scene.
						SceneStraideData.PrevRankingList				= Instance.m_CraftItemList.Select(item => item.CraftID).ToArray();
						SceneStraideData.PrevRankingState				= (int)m_Instance.m_State;
						SceneStraideData.PrevCurrentRankingNo			= m_Instance.m_CurrentRankingNo;
						SceneStraideData.PrevRrankingScrollbarValue		= Instance.m_RankingScrollbar.value;
						// Ads are saved as their dictionary keys, the row numbers they were
						// recorded under.
						SceneStraideData.PrevRankingAdList				= m_Instance.m_AdItemList.Keys.ToArray();
					}
					else if(_errorCode == QCraftWebApiErrorCode.ERROR_BAD_REQUEST)
					{
						// 詳細データをとる
						info.LoadDetailData (delegate(bool _f)
							{
								if(_f)
								{
									SceneStraideData.SelectCraftDataInfo = info;
									SubDialogManager.StartDialogNoCraftData(delegate
										{
										});
								}
							});
					}
				});
		}

		// ランキングのリストを削除する
		private void ClearRankingList()
		{
			// Rows are released, deactivated and pushed on the pool for AddRankingList and
			// Restoration to reuse, while ads are destroyed outright.
			m_CraftItemList.ForEach(delegate(RankingCraftItem _item)
				{
					_item.Release();
					m_ReleasedCraftItemStack.Push(_item);
					_item.gameObject.SetActive(false);
				});
			m_CraftItemList.Clear();

			// After this reset the next request starts at offset 0 and numbering starts at 1.
			m_CurrentRankingNo		= 0;

			foreach(var ad in m_AdItemList)
			{
				Destroy(ad.Value);
			}
			m_AdItemList.Clear();
		}

		// ランキングのクラフトアイテムを作る
		private void AddRankingList(List<CraftSummaryData> _craftDataList)
		{
			_craftDataList.ForEach(delegate (CraftSummaryData _data)
				{
					// An ad entry takes no number of its own. It is keyed by the number the next
					// craft row will get, and the counter is not advanced, so ads do not shift the
					// paging offset. Dictionary.Add throws if the key already exists, as with two
					// ads and no craft row between them.
					if(_data.IsAdvertise)
					{
						GameObject	adObject		= Instantiate(Resources.Load("Prefab/99_NativeAd/CraftNativeAd")) as GameObject;
						adObject.transform.SetParent(m_RankingContent, false);
						adObject.GetComponent<NativeAd>().CreateNativeAd();
						m_AdItemList.Add(m_CurrentRankingNo + 1, adObject);
						return;
					}

					CraftDataInfo		info			= CraftDataManager.UpdateCraftDataInfo(_data);
					RankingCraftItem	craftItemObj;

					if(m_ReleasedCraftItemStack.Count > 0)
					{
						var item						= m_ReleasedCraftItemStack.Pop();
						item.gameObject.SetActive(true);
						item.gameObject.transform.SetAsLastSibling();
						craftItemObj					= item;
					}
					else
					{
						GameObject		itemObject		= Instantiate(Resources.Load("Prefab/01_Menu/Ranking/RankingCraftItem")) as GameObject;
						craftItemObj					= itemObject.GetComponent<RankingCraftItem>();
					
						itemObject.transform.SetParent(m_RankingContent, false);
					}

					// Numbers are one-based: the first row after a clear gets 1.
					craftItemObj.Create(m_CurrentRankingNo + 1, info);
					m_CurrentRankingNo					++;

					m_CraftItemList.Add(craftItemObj);
				});

			// もし上限値を超えていたら何件か削除する
			if(m_CraftItemList.Count > MAX_ITEM_PER_PAGE)
			{
				// Trims from the front so only the newest 100 rows remain; with 110 rows,
				// GetRange(0, 10) selects the oldest 10. These rows are destroyed, not pooled, and
				// any ad stored under a removed row's No is destroyed with it.
				var item	= m_CraftItemList.GetRange(0, m_CraftItemList.Count - MAX_ITEM_PER_PAGE);
				item.ForEach(delegate(RankingCraftItem _item)
					{
						GameObject	ad;
						if(m_AdItemList.TryGetValue(_item.No, out ad))
						{
							m_AdItemList.Remove(_item.No);
							Destroy(ad);
						}

						Destroy(_item.gameObject);
					});
				m_CraftItemList.RemoveRange(0, item.Count);
			}

			// Shows the More button again and hides the loading row, then moves the bottom ad back
			// below both.
			m_RankingMoreButton.gameObject.SetActive(true);
			m_RankingMoreButton.transform.SetAsLastSibling();
			m_RankingConnectingItem.gameObject.SetActive(false);
			m_RankingAdBottomItem.transform.SetAsLastSibling();
		}

		// ランキングをリロードする
		public void OnPressReload()
		{
			// Re-runs the current state: the list clears and the first page is fetched again with
			// a fresh timestamp, unless a request is pending.
			ChangeState(m_State);
		}

		// 検索オプションを開く
		public void OnPressSearchOptionOpen()
		{
			// Raycasts are blocked at once, but interaction waits until the slide finishes.
			m_SearchOptionCanvasGroup.blocksRaycasts	= true;
			m_SearchOptionCanvasGroup.interactable		= false;
			m_SearchOptionOpenButtonText.text			= "▲検索オプション";
			StartCoroutine(SearchOptionMove(0.1f,
											0.0f,
											delegate()
												{
													m_SearchOptionCanvasGroup.interactable	= true;
												}));
		}

		// 検索オプションを閉じる
		public void OnPressSearchOptionClose()
		{
			m_SearchOptionCanvasGroup.interactable		= false;
			m_SearchOptionOpenButtonText.text			= "▼検索オプション";
			// The target y equals the panel's own height, and raycasts stay blocked until the
			// slide ends.
			StartCoroutine(SearchOptionMove(0.1f,
											m_SearchOptionTransform.sizeDelta.y,
											delegate()
												{
													m_SearchOptionCanvasGroup.blocksRaycasts	= false;
												}));
		}

		// 検索オプションのマスクを動かす
		private IEnumerator SearchOptionMove(float _seconds, float _movePos, Action _callback)
		{
			// Moves anchoredPosition.y linearly over _seconds by frame time. Lerp clamps once
			// _time passes _seconds, and the final assignment snaps to the exact target before the
			// callback runs; at 60 fps, 0.1 s takes about six frames.
			float	_time			= 0.0f;
			float	_startPos		= m_SearchOptionTransform.anchoredPosition.y;
			Vector2	_nextPos		= m_SearchOptionTransform.anchoredPosition;

			while(_time < _seconds)
			{
				_time				+= Time.deltaTime;
				_nextPos.y			= Mathf.Lerp(_startPos, _movePos, _time / _seconds);

				m_SearchOptionTransform.anchoredPosition	= _nextPos;
				yield return null;
			}

			_nextPos.y			= _movePos;
			m_SearchOptionTransform.anchoredPosition	= _nextPos;
			_callback();
		}

		// ソートボタンが押された時
		public void OnPressSort()
		{
			// Reloads only when the dialog reports true, so a new sort applies from page one.
			DialogManager.StartDialogSort(delegate(bool f)
				{
					if(f)
					{
						OnPressReload();
					}
				});
		}

		// 検索ボタンが押された時
		public void OnPressSearch()
		{
			// Goes through the static entry, so the keyword is read and checked in ChangeState.
			OnPressMenuItem(RANKING_STATE.SEARCH_LIST);
		}

		// クラフトページに飛ばす
		public void OnPressJumpCraft()
		{
			// Opens the external app by its URL scheme when it is installed; otherwise opens the
			// CRAFT_PAGE web page.
			if(UtilityPlugin.IsInstallApplication("qcraft"))
			{
				Application.OpenURL("qcraft://");
			}
			else
			{
				Application.OpenURL(CRAFT_PAGE);
			}
		}
	}

}
