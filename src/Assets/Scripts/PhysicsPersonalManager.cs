/*
 * Scene component whose Awake registers it as the static instance that every static member routes
 * through. StartPhysicsMode turns craft data, as a dictionary or a PartsStorageManager, into the
 * edit data exposed by EditData, switches CraftStateManager to physics mode and loads the physics
 * parts list. ResetPhysics clears drawing, goal hits and the clear count display and reloads the
 * parts. It also stores callbacks set by the scene (clear, after-clear and the two missing-data
 * handlers), which other code fires through the Run and Start methods. While no instance exists,
 * setters and starters silently do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// コンテスト用管理クラス
	/// カスタムと大きく違う点は、現在の編集データではなく外部から指定されたデータを使用するところ
	/// </summary>
	public class PhysicsPersonalManager: MonoBehaviour
	{
		/// <summary>
		/// インスタンス
		/// </summary>
		static private PhysicsPersonalManager m_Instance = null;
		
		/// <summary>
		/// 物理モード時編集データ取得
		/// </summary>
		static public PartsStorageManager EditData
		{
			// Null before Awake, or before StartPhysicsMode has stored data.
			get { return (m_Instance != null) ? m_Instance.m_EditData : null; }
		}

		/// <summary>
		/// 物理モード時の編集データ
		/// </summary>
		private PartsStorageManager m_EditData = null;

		/// <summary>
		/// 動作確認時に編集データが不正な場合に実行する処理
		/// </summary>
		public System.Action m_MissingInformationProcess = null;
		/// <summary>
		/// LocalAssetが不正な場合の処理
		/// </summary>
		public System.Action m_MissingAssetProcess = null;

		/// <summary>
		/// コンテスト時の動作確認時に編集データが不正な場合に実行する処理
		/// </summary>
		static public System.Action MissingInformationProcess
		{
			set 
			{
				if (m_Instance == null)	return;
				
				m_Instance.m_MissingInformationProcess = value; 
			}
		}

		/// <summary>
		/// 動作確認時に編集データが不正な場合の処理開始
		/// </summary>
		static public void StartMissingInformationProcess()
		{
			if (m_Instance == null)	return;
			// An unset handler is skipped silently rather than throwing.
			if (object.ReferenceEquals(m_Instance.m_MissingInformationProcess, null))	return;

			m_Instance.m_MissingInformationProcess.Invoke();
		}

		/// <summary>
		/// コンテスト時のLocalAssetが不正な場合の処理
		/// </summary>
		static public System.Action MissingAssetProcess
		{
			set 
			{
				if (m_Instance == null)	return;
				
				m_Instance.m_MissingAssetProcess = value; 
			}
		}
		
		/// <summary>
		/// コンテスト時の動作確認時にLocalAssetが不正な場合の処理開始
		/// </summary>
		static public void StartMissingAssetProcess()
		{
			if (m_Instance == null)	return;
			if (object.ReferenceEquals(m_Instance.m_MissingAssetProcess, null))	return;
			
			m_Instance.m_MissingAssetProcess.Invoke();
		}
		
		
		/// <summary>
		/// start
		/// </summary>
		void Awake()
		{
			// The most recently awakened instance replaces any earlier one.
			m_Instance = this;
		}
		
		/// <summary>
		/// 物理モード開始(コンテスト用）
		/// </summary>
		/// <param name="_craftData">編集データ(Disctionary)</param>
		/// <param name="_loadEndCallback">完了コールバック</param>
		static public void StartPhysicsMode( Dictionary<string, object> _craftData, System.Action _loadEndCallback = null )
		{
			if (m_Instance == null)	return;
			
			// If Load returns null, the method stops here and the load-end callback is never
			// invoked, so anything waiting for it keeps waiting.
			PartsStorageManager psm = PartsStorageManager.Load(_craftData);
			if( psm == null )	return;

			StartPhysicsMode(psm, _loadEndCallback);
		}

		/// <summary>
		/// 物理モード開始(コンテスト用)
		/// </summary>
		/// <param name="_psm">編集データ</param>
		/// <param name="_loadEndCallback">完了コールバック</param>
		static public void StartPhysicsMode( PartsStorageManager _psm, System.Action _loadEndCallback = null )
		{
			if (m_Instance == null)	return;
			if( _psm == null )	return;

			// Stored before the mode switch and the parts load, so EditData is already set when
			// loading begins.
			m_Instance.m_EditData = _psm;
			
			CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.PHYSICS;
			PartsManager.LoadPhysicsPartsList(_loadEndCallback);
		}

		/// <summary>
		/// 物理モードを最初からやり直す
		/// </summary>
		/// <param name="_loadEndCallback">完了コールバック</param>
		static public void ResetPhysics( System.Action _loadEndCallback = null )
		{
			// Unlike StartPhysicsMode, this needs no instance and leaves the stored edit data and
			// PlayMode unchanged.
			PhysicsDrawManager.Reset();
			GoalManager.ResetHitList();

			ClearCount.ViewClearCount(false);

			PartsManager.LoadPhysicsPartsList(_loadEndCallback);
		}

		/// <summary>
		/// 制作物クリア要求
		/// </summary>
		static public System.Action ProcessCleared
		{
			set 
			{
				// A value set while no instance exists is discarded, not kept for later.
				if (m_Instance == null)	return;
				
				m_Instance.m_ProcessCleared = value; 
			}
		}

		/// <summary>
		/// 制作物クリア要求実行
		/// </summary>
		static public void RunProcessCleared()
		{
			if (m_Instance == null)	return;
			// Skipped silently when the scene has not installed a clear handler.
			if (object.ReferenceEquals(m_Instance.m_ProcessCleared, null))	return;
			
			m_Instance.m_ProcessCleared.Invoke();
		}
		
		/// <summary>
		/// 制作物クリア要求
		/// </summary>
		private System.Action m_ProcessCleared = null;
		
		/// <summary>
		/// 制作物クリア後の処理
		/// </summary>
		static public System.Action ProcessAfterCleared
		{
			set 
			{
				if (m_Instance == null)	return;
				
				m_Instance.m_ProcessAfterCleared = value; 
			}
		}
		
		/// <summary>
		/// 制作物クリア後の処理実行
		/// </summary>
		static public void RunProcessAfterCleared()
		{
			if (m_Instance == null)	return;
			// Skipped silently when no after-clear handler has been installed.
			if (object.ReferenceEquals(m_Instance.m_ProcessAfterCleared, null))	return;
			
			m_Instance.m_ProcessAfterCleared.Invoke();
		}
		
		/// <summary>
		/// 制作物クリア後の処理
		/// </summary>
		private System.Action m_ProcessAfterCleared = null;
		
	}
}
