using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// クラフトデータなしダイアログ.
	/// </summary>
	public class DialogNoCraftData : DialogBase
	{
		/// <summary>
		/// 理由テキスト.
		/// </summary>
		[SerializeField] private Text m_ReasonText;

		/// <summary>
		/// ターゲットクラフトデータ情報.
		/// </summary>
		private CraftDataInfo m_TargetCraftDataInfo;

		/// <summary>
		/// 終了後処理.
		/// </summary>
		private Action m_CloseAfterProcess = null;
		
		
		/// <summary>
		/// 初期化.
		/// </summary>
		protected override void Init()
		{
			base.Init();

			m_TargetCraftDataInfo = SceneStraideData.SelectCraftDataInfo;

			switch ((RELEASE_STATE)m_TargetCraftDataInfo.ReleaseStateCurrent) {
			case RELEASE_STATE.DELETED:
				m_ReasonText.text = "この問題は「削除」されたためプレイできません。";
				break;
			case RELEASE_STATE.APPLYING:
				m_ReasonText.text = "この問題は「申請中」のためプレイできません。\nしばらくお待ちください。";
				break;
			default:
				m_ReasonText.text = string.Empty;
				break;
			}
		}

		/// <summary>
		/// キャンセルボタン押下処理.
		/// </summary>
		public void OnPressCancel()
		{
			// 閉じる
			CloseDialog();
		}
		
		/// <summary>
		/// 終了後処理を設定.
		/// </summary>
		/// <param name="_process">終了後処理</param>
		public void SetCloseAfterProcess(Action _process)
		{
			// 処理を設定
			m_CloseAfterProcess = _process;
		}
		
		/// <summary>
		/// クローズ後の処理.
		/// </summary>
		protected override void ClosedProcess ()
		{
			base.ClosedProcess();
			
			// 終了後処理チェック
			if (m_CloseAfterProcess != null) {
				// 処理を起動
				m_CloseAfterProcess.Invoke();
			}
		}
	}
}
