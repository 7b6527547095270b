using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ダイアログの基底クラス.
	/// 開く: Start で Init → 開くアニメーション("Open") → OpenedProcess
	/// 閉じる: CloseDialog → 閉じるアニメーション("Close") → ClosedProcess → 破棄して管理元に知らせる
	/// アニメーションの終わりにはアニメーションイベント OpenAnimaEnd / CloseAnimaEnd が呼ばれる.
	/// </summary>
	public class DialogBase : MonoBehaviour
	{
		/// <summary>
		/// 開くアニメーションのトリガー名.
		/// </summary>
		private const string TRIGGER_OPEN = "Open";
		/// <summary>
		/// 閉じるアニメーションのトリガー名.
		/// </summary>
		private const string TRIGGER_CLOSE = "Close";

		/// <summary>
		/// 監督.
		/// </summary>
		private Animator m_Animator;

		/// <summary>
		/// SubDialogManager が開いたダイアログか.
		/// </summary>
		private bool m_IsSubDialog = false;

		/// <summary>
		/// 閉じ始めたか.
		/// </summary>
		private bool m_IsClosing = false;

		/// <summary>
		/// ダイアログを生成する.
		/// </summary>
		/// <returns>生成したダイアログ</returns>
		/// <param name="_parent">親</param>
		/// <param name="_prefabPath">Resources のプレハブのパス</param>
		/// <param name="_isSubDialog">SubDialogManager から開くか</param>
		public static DialogBase StartDialog(Transform _parent, string _prefabPath, bool _isSubDialog)
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>(_prefabPath)) as GameObject;
			obj.transform.SetParent(_parent, false);

			DialogBase dialog = obj.GetComponent<DialogBase>();
			dialog.m_IsSubDialog = _isSubDialog;
			return dialog;
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
			m_Animator = GetComponent<Animator>();
			AwakeProcess();
		}

		/// <summary>
		/// 開始時.
		/// </summary>
		private void Start()
		{
			Init();

			if (HasAnimation()) {
				m_Animator.SetTrigger(TRIGGER_OPEN);
			} else {
				OpenAnimaEnd();
			}
		}

		/// <summary>
		/// Awake処理.
		/// </summary>
		protected virtual void AwakeProcess()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		protected virtual void Init()
		{
		}

		/// <summary>
		/// オープン後の処理.
		/// </summary>
		protected virtual void OpenedProcess()
		{
			// 開ききったら操作を受け付ける
			EventSystemMonitor.SetActive(true);
		}

		/// <summary>
		/// クローズ後の処理.
		/// </summary>
		protected virtual void ClosedProcess()
		{
		}

		/// <summary>
		/// ダイアログを閉じる.
		/// </summary>
		public void CloseDialog()
		{
			if (m_IsClosing) {
				return;
			}
			m_IsClosing = true;

			// 閉じている間は操作を受け付けない
			EventSystemMonitor.SetActive(false);

			if (HasAnimation()) {
				m_Animator.SetTrigger(TRIGGER_CLOSE);
			} else {
				CloseAnimaEnd();
			}
		}

		#region Animation
		/// <summary>
		/// 開くアニメーション終了(アニメーションイベント).
		/// </summary>
		public void OpenAnimaEnd()
		{
			OpenedProcess();
		}

		/// <summary>
		/// 閉じるアニメーション終了(アニメーションイベント).
		/// </summary>
		public void CloseAnimaEnd()
		{
			ClosedProcess();

			Destroy(gameObject);

			// 管理元に閉じたことを知らせる
			if (m_IsSubDialog) {
				SubDialogManager.CloseDialog();
			} else {
				DialogManager.CloseDialog();
			}
		}
		#endregion

		/// <summary>
		/// 開閉アニメーションを持っているか.
		/// </summary>
		private bool HasAnimation()
		{
			return m_Animator != null && m_Animator.runtimeAnimatorController != null;
		}
	}
}
