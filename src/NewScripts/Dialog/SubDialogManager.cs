/*
 * Routes each dialog request through one background animation so that only one dialog prefab is
 * shown at a time. A Start method first checks m_IsOpenDialog. If the background is not open,
 * StartDialog stores a closure that calls the same Start method again and fires the Open trigger.
 * The BackImageAnimaOpen animation event then runs that closure, which now instantiates the
 * prefab. If a dialog is already showing, the closure is queued with SetNextAction and that dialog
 * is closed, and the static CloseDialog runs the closure instead of closing the background.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// SubDialog マネージャー.
	/// </summary>
	public class SubDialogManager : MonoBehaviour
	{
		/// <summary>
		/// 親Canvas.
		/// </summary>
		[SerializeField] private RectTransform m_ParantCanvas;
		/// <summary>
		/// 背景画像.
		/// </summary>
		[SerializeField] private Image m_BackImage;
		
		/// <summary>
		/// 監督.
		/// </summary>
		private Animator m_Animator;
		
		/// <summary>
		/// The m_ instance.
		/// </summary>
		protected static SubDialogManager m_Instance = null;
		/// <summary>
		/// The m_ action.
		/// </summary>
		private Action m_Action = null;
		
		/// <summary>
		/// ダイアログ情報.
		/// </summary>
		[SerializeField]
		public DialogBase m_Dialog = null;
		
		/// <summary>
		/// ダイアログが出ているかフラグ.
		/// </summary>
		public bool m_IsOpenDialog = false;
		
		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake ()
		{
			// インスタンスを設定
			m_Instance = this;
			// 監督を取得
			m_Animator = GetComponent<Animator> ();
		}
		
		/// <summary>
		/// ダイアログ起動.
		/// </summary>
		/// <param name="_action">前処理</param>
		private void StartDialog(Action _action)
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}
			
			// 処理チェック
			if (_action == null) {
				return;
			}
			
			// 処理を設定
			m_Instance.m_Action = _action;
			
			// 現在のAnimatorStateInfoを取得
			AnimatorStateInfo animatorStateInfo = m_Instance.m_Animator.GetCurrentAnimatorStateInfo(0);
			
			// 各状態をチェック
			int stateHash = animatorStateInfo.fullPathHash;
			// fullPathHash identifies the current layer-0 state. Outside BackImage_Open, the
			// trigger starts the animation and the action waits for BackImageAnimaOpen. Inside it,
			// the action runs at once and is then cleared.
			if (stateHash != Animator.StringToHash ("Base Layer.BackImage_Open")) {
				// 未起動の場合は起動
				m_Instance.m_Animator.SetTrigger ("Open");
				EventSystemMonitor.SetActive (false);
			} else {
				// そのまま起動
				m_Instance.m_Action();
				m_Instance.m_Action = null;
			}
		}
		
		/// <summary>
		/// 次の処理を設定.
		/// </summary>
		/// <param name="_action">処理</param>
		private void SetNextAction(Action _action)
		{
			// Overwrites any pending action, so if two requests arrive before the current dialog
			// closes, only the later one runs.
			m_Action = _action;
		}
		
		/// <summary>
		/// ダイアログ終了.
		/// </summary>
		public static void CloseDialog()
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}
			
			// ダイアログをリセット
			m_Instance.m_Dialog = null;
			
			// 処理チェック
			if (m_Instance.m_Action == null) {
				// 監督にトリガーを設定
				m_Instance.m_Animator.SetTrigger ("Close");
				EventSystemMonitor.SetActive (false);
			} else {
				// 監督に設定した処理を起動
				m_Instance.m_Action.Invoke();
				// 処理をリセット
				m_Instance.m_Action = null;
			}
			
			// 背景画像を非表示
			m_Instance.m_BackImage.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
			// The background image is hidden in both branches, after any queued action has run.
			m_Instance.m_BackImage.gameObject.SetActive (false);
		}
		
		#region Animation
		public void BackImageAnimaOpen()
		{
			// Set before the action runs, so the re-entered Start method takes its creation branch
			// rather than calling StartDialog again.
			m_IsOpenDialog = true;
			// 処理チェック
			if (m_Action != null) {
				// 処理を起動
				m_Action.Invoke ();
				// 処理をリセット
				m_Action = null;
			}
		}
		
		public void BackImageAnimaClose()
		{
			m_IsOpenDialog = false;
			// Restores input, which was switched off when Close was triggered.
			EventSystemMonitor.SetActive (true);
		}
		#endregion

		#region Request
		/// <summary>
		/// 通信バー開始.
		/// </summary>
		public static void StartConnectting()
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}
			
			// ダイアログチェック
			if (m_Instance.m_IsOpenDialog == false) {
				// Example: when called with no background open, the first pass stores this
				// closure. After the open animation the closure runs with m_IsOpenDialog true and
				// m_Dialog null, so the third branch loads the Connectting prefab.
				m_Instance.StartDialog(delegate() {
					SubDialogManager.StartConnectting();
				});
			} else if (m_Instance.m_Dialog != null) {
				m_Instance.SetNextAction(delegate() {
					SubDialogManager.StartConnectting();
				});
				// The queued request runs the next time the static CloseDialog is called.
				m_Instance.m_Dialog.CloseDialog();
			} else {
				// 設定を起動
				m_Instance.m_Dialog = DialogBase.StartDialog (m_Instance.m_ParantCanvas, "Prefab/Dialog/Connectting", true);
			}
		}

		/// <summary>
		/// 通信バー終了.
		/// </summary>
		/// <param name="_action">処理</param>
		public static void CloseConnecting(Action _action = null)
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}

			// 通信中ダイアログチェック
			if (m_Instance.m_Dialog == null) {
				return;
			}

			// Only a dialog carrying UIConnecting is closed here; any other open dialog is left as
			// it is.
			if (m_Instance.m_Dialog.GetComponent<UIConnecting>() == null) {
				return;
			}

			// 終了後処理を設定して閉じる
			m_Instance.m_Dialog.GetComponent<UIConnecting>().SetCloseAfterProcess(_action);
			m_Instance.m_Dialog.CloseDialog();
		}

		/// <summary>
		/// 通信バー強制終了.
		/// </summary>
		public static void ForcedCloseConnecting()
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}

			// 通信中ダイアログチェック
			if (m_Instance.m_Dialog == null) {
				return;
			}

			if (m_Instance.m_Dialog.GetComponent<UIConnecting>() == null) {
				return;
			}

			// 即削除
			GameObject.Destroy (m_Instance.m_Dialog.gameObject);
			// The dialog is destroyed at once, so no pending m_Action runs here, and the
			// background is closed directly.
			m_Instance.m_Dialog = null;
			
			// 監督にトリガーを設定
			m_Instance.m_Animator.SetTrigger ("Close");
			EventSystemMonitor.SetActive (false);
		}
		#endregion
		
		#region 各Dialog起動
		/// <summary>
		/// ダイアログ開始.
		/// </summary>
		public static void StartDialogCommon(
			string _message,
			Action _ok = null,
			string _okText = null,
			Action _yes = null,
			string _yesText = null,
			Action _no = null,
			string _noText = null)
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}
			
			// ダイアログチェック
			if (m_Instance.m_IsOpenDialog == false) {
				// The closure captures all arguments, so the same dialog is rebuilt on the second
				// pass.
				m_Instance.StartDialog(delegate() {
					SubDialogManager.StartDialogCommon(_message, _ok, _okText, _yes, _yesText, _no, _noText);
				});
			} else if (m_Instance.m_Dialog != null) {
				m_Instance.SetNextAction(delegate() {
					SubDialogManager.StartDialogCommon(_message, _ok, _okText, _yes, _yesText, _no, _noText);
				});
				m_Instance.m_Dialog.CloseDialog();
			} else {
				// 設定を起動
				m_Instance.m_Dialog = DialogBase.StartDialog (m_Instance.m_ParantCanvas, "Prefab/Dialog/DialogCommon", true);
				DialogCommon dialogCommon= m_Instance.m_Dialog.GetComponent<DialogCommon> ();
				dialogCommon.InitParams(_message, _ok, _okText, _yes, _yesText, _no, _noText);
			}
		}
		public static void StartDialogNoCraftData(Action _process)
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}
			
			// ダイアログチェック
			if (m_Instance.m_IsOpenDialog == false) {
				m_Instance.StartDialog(delegate() {
					SubDialogManager.StartDialogNoCraftData(_process);
				});
			} else if (m_Instance.m_Dialog != null) {
				m_Instance.SetNextAction(delegate() {
					SubDialogManager.StartDialogNoCraftData(_process);
				});
				m_Instance.m_Dialog.CloseDialog();
			} else {
				// 設定を起動
				m_Instance.m_Dialog = DialogBase.StartDialog (m_Instance.m_ParantCanvas, "Prefab/Dialog/DialogNoCraftData", true);
				// The caller's process runs from the dialog's ClosedProcess.
				DialogNoCraftData dialogNoCraftData = m_Instance.m_Dialog.GetComponent<DialogNoCraftData> ();
				dialogNoCraftData.SetCloseAfterProcess (_process);
			}
		}
		#endregion
	}
}
