/*
 * Models one asset download request: the asset to fetch, the URL built from a shared base address,
 * retry and result state, and the WWW object doing the transfer. Each request owns its own
 * callback object, which raises progress, success and failure events. CRC checking and auto-save
 * default to on, and the result starts as FAILED until something records otherwise.
 */
using System;
using UnityEngine;
using jp.co.zenvelia.resman.res;

namespace jp.co.zenvelia.resman.net {
	/// <summary>
	/// Downloaderで呼ばれるコールバック。
	/// </summary>
	/// <remarks>
	/// callbackプロパティがあるインスタンスに対して設定する場合は、
	/// グローバルなコールバックの前に1つずつ呼ばれます。
	/// </remarks>
	public class DownloadingCallback {
		/// <summary>
		/// Each event starts with an empty delegate, so invoking it with no subscribers never
		/// throws a null reference.
		/// </summary>
		public event Action<DownloadQueue, float>  OnProgress = delegate {};
		public event Action<DownloadQueue, byte[]> OnDownloadSuccessful = delegate {};
		public event Action<DownloadQueue>         OnDownloadFailed= delegate {};

		public virtual void InvokeOnProgress(DownloadQueue q) {
			// WWW progress runs from 0 to 1 and is scaled to a percentage, so 0.25 is reported as
			// 25. q.www must be set first, or this throws.
			OnProgress(q, 100.0f * q.www.progress);
		}

		public virtual void InvokeOnSuccessful(DownloadQueue q, byte[] data) {
			OnDownloadSuccessful(q, data);
		}

		public virtual void InvokeOnDownloadFailed(DownloadQueue q) {
			OnDownloadFailed(q);
		}
	}



	/// <summary>
	/// ダウンロード要求のキュー。
	/// </summary>
	public class DownloadQueue {
		/// <summary>
		/// ダウンロードエラー状態を表す列挙型。
		/// </summary>
		public enum ErrorCode {
			OK,
			FAILED,
			BROKEN,
			ABORTED
		}

		/// <summary>
		/// ダウンロードキュー状態を表す列挙型。
		/// </summary>
		public enum QueueStatus {
			INIT,
			PREPARE,
			DOWNLOADING,
			DOWNLOADED, 
			WRITING_TO_DISK,
			FINISHED,
			ERROR
		}


		/// <summary>
		/// Each queue has its own callback object; it is readonly, so subscribers are added to its
		/// events rather than replacing the object.
		/// </summary>
		public  readonly  DownloadingCallback  callback = new DownloadingCallback();


	#region Static

		public static   string  BaseUrl  {  get;  set;  }

		static DownloadQueue() {
			// The static constructor sets the default base address shared by every queue until
			// some code assigns BaseUrl.
			BaseUrl = "http://localhost/q/resources/";
		}

	#endregion



		readonly  AssetInformation  information = ScriptableObject.CreateInstance<AssetInformation>();


	#region Constructors

		public DownloadQueue() {
			EnableCRCCheck = true;
			EnableAutoSave = true;
			// Result is pessimistic by default, so a queue that never reports completion reads as
			// FAILED. Status starts at PREPARE, not INIT.
			Result         = ErrorCode.FAILED;
			Status         = QueueStatus.PREPARE;
		}

		/// <summary>
		/// Chains to the default constructor first, so the flags and states are set before
		/// Information is assigned.
		/// </summary>
		public DownloadQueue(AssetInformation inf) : this() {
			Information = inf;
		}

	#endregion


	#region Properties

		public  bool               EnableCRCCheck  {  get;  set;  }

		public  bool               EnableAutoSave  {  get;  set;  }

		/// <summary>
		/// ダウンロード対象のAsset情報。
		/// </summary>
		public  AssetInformation  Information  {  get;  set;  }

		/// <summary>
		/// 生成されるダウンロード先URL。
		/// </summary>
		public  string             Url  {
			get {
				// Plain concatenation with one slash and no trimming, so slashes already at the
				// end of BaseUrl or the start of assetPath are kept. A null Information throws
				// here.
				return BaseUrl + "/" + Information.assetPath;
			}
		}

		/// <summary>
		/// 処理中のダウンロードキューステータス。デバッグ用。
		/// </summary>
		public  QueueStatus        Status  {  get;  set;  }

		/// <summary>
		/// このキューが完了したかどうか。
		/// </summary>
		public  bool               Finished  {  get;  set;  }

		/// <summary>
		/// このキューの完了ステータス。
		/// </summary>
		public  ErrorCode          Result  {  get;  set;  }

		/// <summary>
		/// このキューの試行回数。
		/// </summary>
		public  int                RetryCount  {  get;  set;  }

		/// <summary>
		/// ダウンロードを行うWWWインスタンス。
		/// </summary>
		public  WWW                www  {  get;  set;  }

	#endregion
	}
}
