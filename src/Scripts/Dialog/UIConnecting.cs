using System;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 通信中ダイアログ.
	/// </summary>
	public class UIConnecting : DialogBase
	{
		/// <summary>
		/// 終了後処理.
		/// </summary>
		private Action m_CloseAfterProcess = null;
		
		/// <summary>
		/// Awake処理.
		/// </summary>
		protected override void AwakeProcess()
		{
			base.AwakeProcess();
			
			// 終了後処理をリセット
			m_CloseAfterProcess = null;
		}
		
		/// <summary>
		/// 終了後処理を設定.
		/// </summary>
		/// <param name="_action">終了後処理</param>
		public void SetCloseAfterProcess(Action _action)
		{
			m_CloseAfterProcess = _action;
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
