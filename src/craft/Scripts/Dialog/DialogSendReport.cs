using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 通報ダイアログ.
	/// </summary>
	public class DialogSendReport : DialogBase
	{
		/// <summary>
		/// サムネイル画像を.
		/// </summary>
		[SerializeField] private Image m_ThumbnailImage;

		/// <summary>
		/// 通信中オブジェクト.
		/// </summary>
		[SerializeField] private GameObject m_Connecting;
		
		/// <summary>
		/// タイトルテキスト.
		/// </summary>
		[SerializeField] private Text m_CraftTitleText;
		
		/// <summary>
		/// クラフトIDテキスト.
		/// </summary>
		[SerializeField] private Text m_CraftIdText;
		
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
			StartCoroutine(SetThumbnail());

			m_CraftTitleText.text = "タイトル：" + m_TargetCraftDataInfo.CraftTitle;
			m_CraftIdText.text = "クラフトID：" + m_TargetCraftDataInfo.CraftID;
		}

		/// <summary>
		/// サムネイルを生成.
		/// </summary>
		/// <returns>開始まで待つ</returns>
		private IEnumerator SetThumbnail()
		{
			// クラフトデータ情報が未取得の場合は取りやめ
			if (m_TargetCraftDataInfo == null) {
				yield break;
			}
			
			// サムネイルがまだセットされていない場合はまち
			if (m_TargetCraftDataInfo.Thumbnail == null) {
				yield return new WaitUntil(() => {
					return m_TargetCraftDataInfo.Thumbnail != null;
				});
			}

			m_ThumbnailImage.color = Color.white;
			m_ThumbnailImage.sprite = m_TargetCraftDataInfo.Thumbnail;

			// 通信中用のオブジェクトを非表示
			m_Connecting.SetActive(false);
		}

		/// <summary>
		/// 通報ボタン押下処理.
		/// </summary>
		public void OnPressReport()
		{
			// サーバに通報を要求
			CraftConnectManager.Instance.SendReport(
				SceneStraideData.SelectCraftDataInfo.CraftID,
				delegate(bool f) {
					if (f) {
						DialogManager.StartDialogCommon(
							"ご協力ありがとうございます。\n"
							+ "該当のクラフトを通報しました。",
							delegate() {
								// 共通ダイアログは影が消えないので、一旦閉じる
								CloseDialog();
							},
							"とじる"
						);
					} else {
						// 閉じる
						CloseDialog();
					}
				}
			);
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
