using System;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// フェードマネージャー.
	/// </summary>
	public class FadeManager : MonoBehaviour
	{
		//プロペティ.
		public static FadeManager Instance 
		{
			get{ return m_Instance; }
		}

		/// <summary>
		/// The m_ instance.
		/// </summary>
		private static FadeManager m_Instance = null;

		/// <summary>
		/// The m_ animator.
		/// </summary>
		private Animator m_Animator;

		/// <summary>
		/// The m_ end action.
		/// </summary>
		private Action m_EndAction;

		/// <summary>
		/// The m_ is end destroy.
		/// </summary>
		private bool m_IsEndDestroy = false;

		private void Start ()
		{

		}

		private void Update ()
		{

		}

		/// <summary>
		/// Starts the fade out.
		/// </summary>
		/// <returns><c>true</c>, if fade out was started, <c>false</c> otherwise.</returns>
		/// <param name="_endAction">EndAction.</param>
		public static bool StartFadeOut (Action _endAction)
		{

			// 既にフェード中の場合は開始しない
			if (m_Instance != null) {
				return false;
			}

			// プレハブを取得
			var obj = Instantiate (Resources.Load ("Prefab/FadeManager")) as GameObject;

			// インスタンスを取得
			m_Instance = obj.GetComponent<FadeManager> ();

			//終了時処理を登録る
			m_Instance.m_EndAction = _endAction;

			//アニメーションを実行する
			m_Instance.m_Animator = m_Instance.GetComponent<Animator> ();
			m_Instance.m_Animator.SetTrigger ("FadeOut");

			//DontDestroyOnLoadでシーン切り替わりで破棄しない
			DontDestroyOnLoad (m_Instance);

			return true;
		}

		/// <summary>
		/// Fades the out action.
		/// </summary>
		public void FadeOutAction ()
		{
			if (m_EndAction != null) {
				m_EndAction ();
			}
		}

		/// <summary>
		/// Starts the fade in.
		/// </summary>
		/// <param name="_endDestroy">If set to <c>true</c> end destroy.</param>
		public static void StartFadeIn (bool _endDestroy = false)
		{
			// インスタンスチェック
			if (m_Instance == null) {
				return;
			}

			EventSystemMonitor.SetActive (false);

			m_Instance.m_IsEndDestroy = _endDestroy;

			//アニメーションを実行する
			m_Instance.m_Animator.SetTrigger ("FadeIn");
		}

		/// <summary>
		/// Fades the in action.
		/// </summary>
		public void FadeInAction ()
		{
			EventSystemMonitor.SetActive (true);

			if (!m_IsEndDestroy) {
				return;
			}

			// インスタンスをからにする
			m_Instance = null;
			Destroy (this.gameObject);
		}

		/// <summary>
		/// Release this instance.
		/// </summary>
		public static void Release ()
		{
			// フェードが存在していたら
			if (m_Instance != null) {
				// フェードを破棄しておく
				Destroy (m_Instance.gameObject);
				m_Instance = null;
			}
		}

	}
}
