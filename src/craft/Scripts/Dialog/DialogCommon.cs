using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 共通ダイアログ(メッセージと OK か はい/いいえ).
	/// </summary>
	public class DialogCommon : DialogBase
	{
		/// <summary>
		/// メッセージテキスト.
		/// </summary>
		[SerializeField] private Text m_MessageText;

		/// <summary>
		/// OKボタン.
		/// </summary>
		[SerializeField] private Button m_OkButton;
		[SerializeField] private Text m_OkText;

		/// <summary>
		/// はいボタン.
		/// </summary>
		[SerializeField] private Button m_YesButton;
		[SerializeField] private Text m_YesText;

		/// <summary>
		/// いいえボタン.
		/// </summary>
		[SerializeField] private Button m_NoButton;
		[SerializeField] private Text m_NoText;

		private Action m_Ok = null;
		private Action m_Yes = null;
		private Action m_No = null;

		/// <summary>
		/// 押されたボタンの処理(閉じた後に呼ぶ).
		/// </summary>
		private Action m_SelectedProcess = null;

		/// <summary>
		/// 表示内容を設定.
		/// ボタンは処理が渡されたものだけを出す. 文字が null ならプレハブのまま.
		/// </summary>
		public void InitParams(string _message, Action _ok, string _okText, Action _yes, string _yesText, Action _no, string _noText)
		{
			m_Ok = _ok;
			m_Yes = _yes;
			m_No = _no;

			m_MessageText.text = _message;

			m_OkButton.gameObject.SetActive(_ok != null);
			m_YesButton.gameObject.SetActive(_yes != null);
			m_NoButton.gameObject.SetActive(_no != null);

			if (_okText != null) m_OkText.text = _okText;
			if (_yesText != null) m_YesText.text = _yesText;
			if (_noText != null) m_NoText.text = _noText;
		}

		/// <summary>
		/// OKボタン押下処理.
		/// </summary>
		public void OnPressOk()
		{
			m_SelectedProcess = m_Ok;
			CloseDialog();
		}

		/// <summary>
		/// はいボタン押下処理.
		/// </summary>
		public void OnPressYes()
		{
			m_SelectedProcess = m_Yes;
			CloseDialog();
		}

		/// <summary>
		/// いいえボタン押下処理.
		/// </summary>
		public void OnPressNo()
		{
			m_SelectedProcess = m_No;
			CloseDialog();
		}

		/// <summary>
		/// クローズ後の処理.
		/// </summary>
		protected override void ClosedProcess()
		{
			base.ClosedProcess();

			if (m_SelectedProcess != null) {
				m_SelectedProcess.Invoke();
			}
		}
	}
}
