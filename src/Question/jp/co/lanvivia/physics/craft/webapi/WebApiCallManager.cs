/*
 * Runs a Web API coroutine to the end for the caller. It can block input, repeats Execute while
 * the response is OK and the API still has work left, and shows an error dialog when the final
 * code is not OK. The callback always receives the last response. One instance, created on first
 * use, holds the shared block count.
 */
using System;
using System.Collections;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API の呼び出し管理
	/// 通信中の入力禁止とエラーダイアログの表示を受け持つ
	/// </summary>
	public class WebApiCallManager
	{
		private static WebApiCallManager m_Instance;

		public static WebApiCallManager Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new WebApiCallManager();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// 入力禁止中の通信数
		/// </summary>
		private int m_BlockingCount = 0;

		/// <summary>
		/// API を実行し、終わったら結果をコールバックに返す
		/// </summary>
		/// <param name="_webapi">API</param>
		/// <param name="_isBlockInput">通信中は入力を受け付けない</param>
		/// <param name="_isShowError">エラー時にダイアログを出す</param>
		/// <param name="_callback">結果</param>
		public IEnumerator ExecWebApi<TApi, TRequest, TResponse>(TApi _webapi, bool _isBlockInput, bool _isShowError, Action<TResponse> _callback)
			where TApi : WebApi<TRequest, TResponse>
			where TRequest : WebApiRequest, new()
			where TResponse : WebApiResponse, new()
		{
			if (_isBlockInput)
			{
				// The counter lets overlapping blocking calls nest. Two such calls disable input
				// once, and only the call that finishes last, bringing the count back to 0,
				// enables it again.
				if (m_BlockingCount == 0)
				{
					EventSystemMonitor.SetActive(false);
				}
				m_BlockingCount++;
			}

			TResponse response = null;
			do
			{
				// The loop reads the response that the callback stored, so Execute must call its
				// callback before it finishes.
				yield return _webapi.StartCoroutine(_webapi.Execute(_r => response = _r));
			}
			while (response.GetLastErrorCode() == QCraftWebApiErrorCode.OK && _webapi.HasResidualTask());

			if (_isBlockInput)
			{
				m_BlockingCount--;
				if (m_BlockingCount == 0)
				{
					EventSystemMonitor.SetActive(true);
				}
			}

			if (_isShowError && response.GetLastErrorCode() != QCraftWebApiErrorCode.OK)
			{
				DialogManager.StartDialogCommon(
					"通信エラーが発生しました。\n(エラーコード：" + response.GetLastErrorCode() + ")",
					delegate() { },
					"とじる");
			}

			_callback(response);
		}
	}
}
