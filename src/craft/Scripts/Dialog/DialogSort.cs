using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 並び替えダイアログ.
	/// </summary>
	public class DialogSort : DialogBase
	{
		/// <summary>
		/// ソートドロップダウン.
		/// </summary>
		[SerializeField] private Dropdown m_SortDropdown;

		/// <summary>
		/// 昇順条件トグル.
		/// </summary>
		[SerializeField] private Toggle m_OrderAscToggle;
		
		/// <summary>
		/// 降順条件トグル.
		/// </summary>
		[SerializeField] private Toggle m_OrderDescToggle;
		
		/// <summary>
		/// ボタン押下処理.
		/// </summary>
		/// <param name="_flag">true:適用 false:キャンセル</param>
		private Action<bool> m_OnPressButtonProcess = null;


		/// <summary>
		/// 初期化.
		/// </summary>
		protected override void Init()
		{
			base.Init();

			// 項目を再生成
			m_SortDropdown.ClearOptions();
			m_SortDropdown.AddOptions(RankingSortManager.SORT.ToList<string>());

			// 現在設定が反映
			m_SortDropdown.value = RankingSortManager.CurrentSortID;
			m_OrderAscToggle.isOn = RankingSortManager.CurrentOrderAsc;
			m_OrderDescToggle.isOn = !RankingSortManager.CurrentOrderAsc;
		}

		/// <summary>
		/// 適用ボタン押下処理.
		/// </summary>
		public void OnPressApply()
		{
			// 何も変わってなければ終了
			if (RankingSortManager.CurrentSortID == m_SortDropdown.value &&
			    RankingSortManager.CurrentOrderAsc == m_OrderAscToggle.isOn) {
				OnPressCancel();
				return;
			}

			// 設定を適用
			RankingSortManager.CurrentSortID = m_SortDropdown.value;
			RankingSortManager.CurrentOrderAsc = m_OrderAscToggle.isOn;

			// ソート条件が変更された処理
			m_OnPressButtonProcess.Invoke(true);
			
			// 閉じる
			CloseDialog();
		}

		/// <summary>
		/// キャンセルボタン押下処理.
		/// </summary>
		public void OnPressCancel()
		{
			// ソート条件が変更されなかった処理
			m_OnPressButtonProcess.Invoke(false);
			
			// 閉じる
			CloseDialog();
		}

		/// <summary>
		/// ボタン押下処理を設定.
		/// </summary>
		/// <param name="_process">ボタン押下処理</param>
		public void SetOnPressButtonProcess(Action<bool> _process)
		{
			// 処理を設定
			m_OnPressButtonProcess = _process;
		}
	}
}
