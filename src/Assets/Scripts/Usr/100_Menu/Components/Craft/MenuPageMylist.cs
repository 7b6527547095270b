/*
 * Builds a vertically scrolling mylist page of MAX_PAGE_NUM pages, each holding PAGE_ICON_NUM
 * slots, and snaps the scroll view to whole pages. The first SetViewPage(true) calls SetPage,
 * which instantiates pages and slots, initialises PageIndexMarker and jumps to the page holding
 * the selected save slot. Scroll events pass through PageScroll and SetPageIndex, which track the
 * nearest page and, once movement almost stops, give Update a target that it eases toward every
 * frame unless the mouse button is held. Showing the page, changing display mode, fetching server
 * details and confirming deletions all end by refreshing every slot through UpdateSlot.
 */
#pragma warning disable 0219
using jp.co.lanvivia.physics.craft.webapi;
using jp.co.lanvivia.physics.craft.define;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// MenuPageMylist.
	/// </summary>
	public class MenuPageMylist : MenuPageBase
	{

		// MARK: - Inner types

		public enum STATE
		{
			// 並び順
			DIFFICULTY = 0,	/// <summary> 難易度順 </summary>
			DOWNLOAD_COUNT,	/// <summary> ダウンロード数順 </summary>
			MYLIST_COUNT,		/// <summary> マイリスト数順 </summary>
			CLEAR_RATE,			/// <summary> クリア率順 </summary>
			/// <summary>
			/// OnPressState steps through these values in declaration order and wraps back to
			/// DIFFICULTY on reaching MAX, so any value added before MAX joins that cycle.
			/// </summary>
			LARGE_THUMBNAIL,/// <summary> 大サークル </summary>


			// 列挙数
			MAX,
		}


		// MARK: - Variables

		private const int PAGE_ICON_NUM = 20;
		/// <summary>
		/// SetPage divides by the page count minus one, so this must stay at least 2; with 5 pages
		/// and 20 icons there are 100 slots.
		/// </summary>
		private const int MAX_PAGE_NUM = 5;

		static private MenuPageMylist m_Instance = null;

		/// <summary>
		/// Returns 0 until an instance has run AwakeProcess.
		/// </summary>
		public static int PageNum { get { return m_Instance != null ? m_Instance.m_PageNum : 0; } }

		/// <summary>
		/// The serialized value is overwritten with MAX_PAGE_NUM in AwakeProcess.
		/// </summary>
		[SerializeField]
		private int m_PageNum = 1;
		[SerializeField]
		private int m_PageIndex = 1;
		[SerializeField]
		private ScrollRect m_ScrollView;
		/// <summary>
		/// Normalized scroll position that Update eases toward; 1 is the top, which is page 0.
		/// </summary>
		[SerializeField]
		private float m_TargetValue = 1.0f;
		/// <summary>
		/// Position seen on the previous PageScroll call, used to detect that scrolling has almost
		/// stopped.
		/// </summary>
		private float m_PrevScrollValue = 0.0f;
		[SerializeField]
		private bool m_AutoScroll = false;
		/// <summary>
		/// Set by GotoPage so PageScroll does not replace the button's target; Update clears it
		/// when the scroll arrives.
		/// </summary>
		private bool m_ButtonScroll = false;
		/// <summary>
		/// Normalized distance between adjacent pages, set in SetPage to 1 / (pages - 1), so 0.25
		/// for 5 pages.
		/// </summary>
		[SerializeField]
		private float m_PageBrakePoint = 1.0f;
		[SerializeField]
		private Animator m_HeaderAnimator;
		private STATE m_State = STATE.DIFFICULTY;

		/// <summary>
		/// Stays true until the first SetViewPage(true), which builds the pages once.
		/// </summary>
		private bool m_IsInit = true;

		private List<GameObject> m_PageList;
		private List<MylistSlot> m_SlotList;

		/// <summary>
		/// Objects shown outside delete-edit mode; m_EditAfterObjects are the ones shown during it.
		/// </summary>
		[SerializeField]
		private GameObject[] m_EditBeforeObjects;
		[SerializeField]
		private GameObject[] m_EditAfterObjects;


		// MARK: - MonoBehaviour func

		protected override void AwakeProcess()
		{
			base.AwakeProcess();

			m_PageNum = MAX_PAGE_NUM;
			m_PageList = new List<GameObject>(MAX_PAGE_NUM);
			m_SlotList = new List<MylistSlot>(MAX_PAGE_NUM * PAGE_ICON_NUM);
			m_Instance = this;
		}

		void Start()
		{
			m_PageParant = transform.FindChild("SelectPage").gameObject;
		}

		/// <summary>
		/// Sets the padding.
		/// </summary>
		private void SetPadding()
		{
			float recommend = 480.0f / 720.0f;
			float device =  (float)Screen.height / (float)Screen.width;
			float ratio = device / recommend;
			var layout = m_ScrollView.content.GetComponent<VerticalLayoutGroup>();
			if (ratio > 1.0f) {
				float value = (ratio - 1.0f) * 100.0f * 3.2f;
				layout.padding.top += Mathf.FloorToInt(value);
				layout.padding.bottom += Mathf.FloorToInt(value);
			} else if (ratio < 1.0f) {
				float value = (1.0f - ratio) * 100.0f * 3.125f;
				layout.padding.top -= Mathf.FloorToInt(value);
				layout.padding.bottom -= Mathf.FloorToInt(value);
			}
		}

		/// <summary>
		/// Sets the page.
		/// </summary>
		private void SetPage()
		{
			// 表示する
			for (var i = 0; i < m_PageNum; ++i) {
				LoadPage(i);
			}
			PageIndexMarker.Init(m_PageNum, this);

			// ページごとに見えるように
			m_PageIndex = (SceneStraideData.SelectSaveSlotID - 1) / PAGE_ICON_NUM;
			m_PageBrakePoint = 1.0f / (m_PageNum - 1);
			// Page 0 sits at 1.0 and each later page one step lower, so with 5 pages page 1 is at
			// 0.75.
			m_ScrollView.verticalNormalizedPosition = 1.0f - m_PageIndex * m_PageBrakePoint;
			PageIndexMarker.SetPagePoint(m_PageIndex);
		}

		/// <summary>
		/// Loads the page.
		/// </summary>
		/// <returns>The page.</returns>
		/// <param name="_index">Index.</param>
		GameObject LoadPage(int _index)
		{
			GameObject page = Instantiate(Resources.Load("Prefab/01_Menu/Craft/Page")) as GameObject;
			page.GetComponent<RectTransform>().SetParent(m_ScrollView.content);
			page.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			page.GetComponent<RectTransform>().localScale = Vector3.one;
			m_PageList.Add(page);

			// スロット
			for (int i = 0; i < PAGE_ICON_NUM; ++i) {
				GameObject slot = Instantiate(Resources.Load("Prefab/01_Menu/Craft/Slot")) as GameObject;
				slot.transform.SetParent(page.transform, false);
				var mlsc = slot.GetComponent<MylistSlot>();
				// The name is one-based while the InitSlot index is zero-based: page 2 with i = 0
				// gives "Slot_41" and index 40.
				slot.name = "Slot_" + (_index * PAGE_ICON_NUM + i + 1);
				mlsc.InitSlot(_index * PAGE_ICON_NUM + i, m_State);
				// Slots are appended page by page, so a slot's list position equals its slot
				// index.
				m_SlotList.Add(mlsc);
			}

			return page;
		}

		/// <summary>
		/// Updates the slot.
		/// </summary>
		void UpdateSlot()
		{
			// Each slot re-reads its saved data and redraws for the current display mode.
			m_SlotList.ForEach((_slot) => _slot.UpdateSlot(m_State));
		}

		/// <summary>
		/// Deletes the page.
		/// </summary>
		void DeletePage()
		{
			// Destroying a page also destroys its slot children, so the slot list only needs
			// clearing.
			m_PageList.ForEach((page) => Destroy(page));
			m_PageList.Clear();

			m_SlotList.Clear();
		}

		/// <summary>
		/// Update.
		/// </summary>
		void Update()
		{
			// ドラッグ中なら外からのスクロールを行わない
			if (Input.GetMouseButton(0)) {
				return;
			}

			// 自動スクロール
			if (m_AutoScroll) {
				// Moves a quarter of the remaining distance each frame: from 1.0 toward 0.75 the
				// next value is 0.9375.
				var value = m_ScrollView.verticalNormalizedPosition + (m_TargetValue - m_ScrollView.verticalNormalizedPosition) / 4;
				value = Mathf.Max(0.0f, value);
				value = Mathf.Min(1.0f, value);
				// Stops when within 0.001 of the target or clamped at either end, then snaps
				// exactly onto the target.
				if (Mathf.Abs(m_TargetValue - value) <= 0.001f || value <= 0.0f || value >= 1.0f) {
					m_ScrollView.verticalNormalizedPosition = m_TargetValue;
					// Resets the target to the current page so later checks in PageScroll compare
					// against it.
					m_TargetValue = 1.0f - m_PageIndex * m_PageBrakePoint;
					m_PrevScrollValue = 0.0f;
					m_AutoScroll = false;
					m_ButtonScroll = false;
				} else {
					m_ScrollView.verticalNormalizedPosition = value;
				}
			}
		}


		// MARK: - Event method

		/// <summary>
		/// Pages the scroll.
		/// </summary>
		/// <param name="_value">Value.</param>
		public void PageScroll(float _value)
		{
			// The argument is not read; the page index is derived from the scroll view's own
			// position.
			SetPageIndex(m_ScrollView.verticalNormalizedPosition);

			// 押した場合はキャンセル
			if (m_ButtonScroll) {
				return;
			}
			// 途中で最短に戻った場合の処理が出来ないのでキャンセル
			if (m_ScrollView.verticalNormalizedPosition == m_TargetValue) {
				return;
			}
			// ページの上か下なら無いように制御
			if (m_ScrollView.verticalNormalizedPosition < 0.0f) {
				return;
			}
			if (m_ScrollView.verticalNormalizedPosition > 1.0f) {
				return;
			}

			// 指を離したら最短に戻る
			float value = m_ScrollView.verticalNormalizedPosition - m_PrevScrollValue;
			if (Mathf.Abs(value) < 0.001f) {
				m_TargetValue = 1.0f - m_PageIndex * m_PageBrakePoint;
				m_AutoScroll = true;
			}
			m_PrevScrollValue = m_ScrollView.verticalNormalizedPosition;
		}

		/// <summary>
		/// Sets the index of the page.
		/// </summary>
		/// <returns><c>true</c>, if page index was set, <c>false</c> otherwise.</returns>
		/// <param name="_value">Value.</param>
		private bool SetPageIndex(float _value)
		{
			// Flips the position so 0 is the top, then rounds to the nearest page: 0.6 becomes
			// 0.4, index 1, remainder 0.15 > 0.125, so page 2.
			_value = 1.0f - _value;
			int index = (int)(_value / m_PageBrakePoint);
			float value = Mathf.Abs(_value % m_PageBrakePoint);
			if (value > m_PageBrakePoint / 2) {
				++index;
			}
			// The marker is only updated when the page actually changes.
			if (m_PageIndex == index) {
				return false;
			}
			m_PageIndex = index;
			PageIndexMarker.SetPagePoint(m_PageIndex);
			return true;
		}

		/// <summary>
		/// Gotoes the page.
		/// </summary>
		/// <param name="_index">Index.</param>
		public void GotoPage(int _index)
		{
			m_PageIndex = _index;
			PageIndexMarker.SetPagePoint(m_PageIndex);
			// The target is clamped to [0, 1] so an out-of-range index cannot scroll past either
			// end.
			m_TargetValue = 1.0f - m_PageIndex * m_PageBrakePoint;
			m_TargetValue = Mathf.Max(0.0f, m_TargetValue);
			m_TargetValue = Mathf.Min(1.0f, m_TargetValue);
			m_AutoScroll = true;
			m_ButtonScroll = true;
		}

		/// <summary>
		/// ページ遷移時にスクロールを無効にするメソッド
		/// アニメーションイベントにて呼ぶ
		/// </summary>
		/// <param name="_flag">If set to <c>true</c> flag.</param>
		public void SetScrollActive(bool _flag)
		{
			m_ScrollView.enabled = _flag;
			// Realigns the view to the current page whether scrolling is being enabled or
			// disabled.
			m_ScrollView.verticalNormalizedPosition = 1.0f - m_PageIndex * m_PageBrakePoint;
		}


		// MARK: - MenuPageBase method

		/// <summary>
		/// Sets the view page.
		/// </summary>
		/// <param name="_flag">If set to <c>true</c> flag.</param>
		public override void SetViewPage(bool _flag)
		{
			base.SetViewPage(_flag);

			if (_flag) {
				// The first show builds the pages; later shows leave delete mode and refresh
				// existing slots instead.
				if (m_IsInit) {

					SetPage();
					m_IsInit = false;

				} else {

					OnPressEditCancel();

					UpdateSlot();

					// サーバ通信して詳細データを保存
				}

				// When the detail request returns a list, each entry updates the saved data, the
				// mylist is saved and slots redraw; a null list changes nothing.
				CraftConnectManager.Instance.GetDetail(CraftDataManager.GetMylistIDList(), (_list) => {
					if (_list == null) {
						return;
					}
					_list.ForEach((_data) => {
						CraftDataManager.UpdateCraftDataInfo(_data);
					});
					CraftDataManager.SaveMylist();
					UpdateSlot();
				});
			}
			m_HeaderAnimator.gameObject.SetActive(_flag);
			m_HeaderAnimator.SetTrigger(_flag ? "Open" : "Close");
		}

		/// <summary>
		/// Raises the reloadpage event.
		/// </summary>
		public void OnPressReload()
		{
			// サーバ通信して詳細データを更新
			CraftConnectManager.Instance.GetDetail(CraftDataManager.GetMylistIDList(), (_list) => {
				if (_list == null) {
					return;
				}
				_list.ForEach((_data) => {
					CraftDataManager.UpdateCraftDataInfo(_data);
				});
				CraftDataManager.SaveMylist();
				UpdateSlot();
			});
		}

		public void OnPressState()
		{
			// Advances to the next display mode, wrapping from the last one back to DIFFICULTY.
			++m_State;
			if (m_State == STATE.MAX) {
				m_State = STATE.DIFFICULTY;
			}
			UpdateSlot();
		}

		/// <summary>
		/// 削除編集
		/// </summary>
		public void OnPressEdit()
		{
			// 削除するものがあるとき以外は削除モードにしない
			if (CraftDataManager.CountMylist() > 0) {
				m_SlotList.ForEach((_slot) => _slot.SetDeleteCheckEnable(true));

				foreach (var obj in m_EditBeforeObjects) {
					obj.SetActive(false);
				}
				foreach (var obj in m_EditAfterObjects) {
					obj.SetActive(true);
				}
			}
		}
		public void OnPressEditCancel()
		{
			// Also unchecks every toggle, since SetDeleteCheckEnable resets isOn.
			m_SlotList.ForEach((_slot) => _slot.SetDeleteCheckEnable(false));

			foreach (var obj in m_EditBeforeObjects) {
				obj.SetActive(true);
			}
			foreach (var obj in m_EditAfterObjects) {
				obj.SetActive(false);
			}
		}
		public void OnPressEditApply()
		{
			// Collects the data of checked slots; with none checked nothing happens.
			var tmp = m_SlotList.Where(_slot => _slot.IsDeleteCheck).Select(_slot => _slot.Info).ToList();
			if (tmp.Count > 0) {
				CraftDataManager.SetDeleteList(tmp);
				DialogManager.StartDialogDeleteCheck((_value) => {
					if (_value) {
						// Local data is removed and edit mode left only after the user confirms
						// and the server reports success; otherwise the page stays in edit mode.
						CraftConnectManager.Instance.DeleteMylist(tmp.Select(_info => _info.CraftID).ToList(), (f) => {
							if (f) {
								CraftDataManager.ApplyDeleteList();
								OnPressEditCancel();
								UpdateSlot();
							}
						});
					}
				});
			}
		}

	}
}
