/*
 * Runs one persistent download manager that advances queued requests a few at a time each frame
 * through a status state machine: create the request, poll it with retries, optionally check its
 * CRC32, then either save it through a coroutine or report success straight away. Each outcome
 * goes first to the request's own callback and then to the shared callback field. Requests marked
 * Finished are pruned at the end of every Update, and ClearDownloadingQueue aborts all pending
 * ones.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;
using jp.co.lanvivia.FileArchiver;

namespace jp.co.zenvelia.resman.net {
	/// <summary>
	/// ダウンロード支援クラス。
	/// </summary>
	public class Downloader : MonoBehaviour {
		#region Fields
		static Downloader                instance;
		/// <summary>
		/// Only the first poolSize entries are advanced each frame, so with 2 and five queued only
		/// indices 0 and 1 move; the rest wait until those are removed.
		/// </summary>
		public  int                      poolSize   = 2;
		/// <summary>
		/// Each error raises RetryCount and the request fails once it exceeds this, so with 5 a
		/// request gets six WWW attempts in all.
		/// </summary>
		public  int                      retryLimit = 5;
		readonly  List<DownloadQueue>    queue    = new List<DownloadQueue>();
        /// <summary>
        /// Notified after the request's own callback for every progress, failure and success.
        /// </summary>
        public readonly DownloadingCallback callback = new DownloadingCallback();


        #endregion




	#region Instance Methods

		/// <summary>
		/// 唯一のダウンローダーのインスタンスを返します。
		/// なければ生成します。
		/// </summary>
		/// <value>ダウンローダーのインスタンス。</value>
		public static Downloader   Instance {
			get {


				// Reuses a Downloader already in the scene before creating a new GameObject for
				// one.
				if (instance == null) {
					Type t = typeof (Downloader);

					instance = (Downloader) FindObjectOfType(t);

					if (instance == null) {
						instance = new GameObject("Downloader").AddComponent<Downloader>();
					}
				}

				return instance;
			}
		}

		protected void Awake() {
			// Keeps the queue and in-flight downloads alive across scene loads.
			DontDestroyOnLoad(gameObject);

			EnableDownloading = true;
		}

		/// <summary>
		/// 指定した<see cref="DownloadQueue"/>を、ダウンロード要求のキューに追加（予約）します。
		/// </summary>
		/// <param name="q">キューに追加する<see cref="DownloadQueue"/>。</param>
		public void  Queue(DownloadQueue q) {
			// No duplicate check; the same request added twice takes two slots.
			queue.Add(q);
		}

		/// <summary>
		/// キューにあるダウンロード要求数を返します。
		/// </summary>
		/// <value>キューにあるダウンロード要求数</value>
		public int  Count {
			get {
				return  queue.Count;
			}
		}

		/// <summary>
		/// ダウンロード要求数キューが空かどうか調べます。
		/// </summary>
		/// <value><c>true</c>キューが空です; それ以外の場合は、<c>false</c>を返します。</value>
		public bool QueueEmpty {
			get {
				return  queue.Count == 0;
			}
		}

		/// <summary>
		/// ダウンロードを許可するかどうか指定します。
		/// </summary>
		/// <value><c>true</c>ダウンロード可、<c>false</c>ダウンロード不可。</value>
		public bool EnableDownloading {
			get;
			set;
		}

		/// <summary>
		/// 現在キューにあるダウンロードを全てキャンセルします。
		/// </summary>
		public void ClearDownloadingQueue() {
			// Aborted requests get no callbacks; the empty catch also covers entries whose WWW was
			// never created.
			lock(queue) {
				while(queue.Count > 0) {
					var q = queue[0];
					q.Finished = true;
					q.Result   = DownloadQueue.ErrorCode.ABORTED;
					try { q.www.Dispose(); } catch {}
					queue.Remove(q);
				}
			}
		}

		// Invokes OnProgress of DownloadQueue a single time.
		void InvokeOnProgress(DownloadQueue q) {
			q.callback.InvokeOnProgress(q);
			callback.InvokeOnProgress(q);
		}

		void InvokeOnDownloadFailed(DownloadQueue q, DownloadQueue.ErrorCode errorCode, string logMessage = "") {
			// Result, status and Finished are set before the callbacks so handlers see the final
			// state; Finished makes Update drop the entry.
			q.Result   = errorCode;
			q.Status   = DownloadQueue.QueueStatus.ERROR;
			q.Finished = true;

			if (!string.IsNullOrEmpty(logMessage)) {
				Debug.LogError(logMessage);
			}

			q.callback.InvokeOnDownloadFailed(q);
			callback.InvokeOnDownloadFailed(q);
		}

		void InvokeOnSuccessful(DownloadQueue q, byte[] data, string logMessage = "") {
			q.Result   = DownloadQueue.ErrorCode.OK;
			q.Status   = DownloadQueue.QueueStatus.FINISHED;
			q.Finished = true;

			if (!string.IsNullOrEmpty(logMessage)) {
				Debug.Log(logMessage);
			}

			q.callback.InvokeOnSuccessful(q, data);
			callback.InvokeOnSuccessful(q, data);
		}
	#endregion




	#region Instance Overrides

		protected void Update() {
			if (!EnableDownloading || QueueEmpty) {
				return;
			}

			// N is fixed at the start of the loop, and each state change takes a frame.
			for (int i = 0, N = Math.Min(poolSize, queue.Count); i < N; i++) {
				var q = queue[i];

				switch (q.Status) {
				case DownloadQueue.QueueStatus.INIT:
					q.RetryCount = 0;
					q.Status = DownloadQueue.QueueStatus.PREPARE;
					break;

				case DownloadQueue.QueueStatus.PREPARE:
					try {
						q.www    = new WWW(q.Url);
						q.Status = DownloadQueue.QueueStatus.DOWNLOADING;
					}
					catch {
						InvokeOnDownloadFailed(q, DownloadQueue.ErrorCode.FAILED, string.Empty);
						// Disposes whatever q.www still holds after the constructor threw.
						using (var www = q.www) {}
					}
					break;

				case DownloadQueue.QueueStatus.DOWNLOADING:
					try {
						// Errors are checked before isDone, so a failed request never reaches
						// DOWNLOADED.
						if (!string.IsNullOrEmpty(q.www.error)) {
							Debug.LogError("WWW Error: " + q.www.error + "(" + q.Url + ")");
							q.RetryCount++;

							if(q.RetryCount > retryLimit) {
								using (var www = q.www) {
									InvokeOnDownloadFailed(q, DownloadQueue.ErrorCode.FAILED, string.Empty);
								}
							}
							else {
								try {
									// Disposes the failed WWW; PREPARE builds a fresh one next
									// frame.
									using (var www = q.www) {}
								}
								catch {}
								q.Status = DownloadQueue.QueueStatus.PREPARE;
							}
						}
						else {
							// Progress fires every polling frame, including the one where isDone
							// becomes true.
							InvokeOnProgress(q);

							if (q.www.isDone) {
								q.Status = DownloadQueue.QueueStatus.DOWNLOADED;
							}
						}
					}
					catch {
						using (var www = q.www) {
							InvokeOnDownloadFailed(q, DownloadQueue.ErrorCode.FAILED, string.Empty);
						}
					}
					break;

				case DownloadQueue.QueueStatus.DOWNLOADED:
					var data = q.www.bytes;

					if (q.EnableCRCCheck) {
						CRCSlicingBy8.Instance.Reset();
						var crc = CRCSlicingBy8.Instance.Calculate(data, -1, -1);
						// A mismatch fails with BROKEN, and continue skips saving for this entry.
						if (crc != q.Information.crc32) {
							InvokeOnDownloadFailed(q, DownloadQueue.ErrorCode.BROKEN, string.Format("CRC32 invalid : 0x{0:x8} / 0x{1:x8}", crc, q.Information.crc32));
							continue;
						}
					}

					if (q.EnableAutoSave) {

						// The switch has no case for WRITING_TO_DISK, so the entry idles in its
						// pool slot until the coroutine marks it finished.
						q.Status   = DownloadQueue.QueueStatus.WRITING_TO_DISK;

						// ダウンロードした内容をストレージに書き込むコルーチンを投げる。
						StartCoroutine(WriteToDisk(data, q));
					}
					else {
						InvokeOnSuccessful(q, data, "Done(**Download Only**): " + q.Information.assetName);

						try {
							// The WWW is disposed only after the callbacks have received data.
							using (q.www) {}
						}
						catch {}
					}
					break;
				}
			}

			// The index advances only when an entry is kept, so items shifted down by RemoveAt are
			// not skipped.
			for (int i = 0; i < queue.Count;) {
				if (queue[i].Finished) {
					queue.RemoveAt(i);
				}
				else{
					i++;
				}
			}
		}

		/// <summary>
		/// データをストレージに書き込む。
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="q">Queue.</param>
		protected virtual System.Collections.IEnumerator WriteToDisk(byte[] data, DownloadQueue q){
			bool written = false;

			if( q.Information.fileType == FileType.PackedAssetBundle ){
				if( ! (q.Information is PackedAssetInformations) ){
					Debug.LogError(q.Url + " is not instance of PackedAssetInformations");
					written = false;
				}else{
					PackedAssetInformations packed = (PackedAssetInformations)q.Information;
					// Waits for extraction to finish, then counts the archive as written.
					yield return StartCoroutine(PackedAssetInformationExtractor.Instance.ExtractArchive(data, packed));
					written = true;
				}
			}else{
				string localPath = AssetUtil.GetDownloadedAssetPath(q.Information);
				string localDir  = Path.GetDirectoryName(localPath);

				// A failure to create the directory is only logged; the file write below decides
				// the outcome.
				try {
					if (!Directory.Exists(localDir)) {
						Directory.CreateDirectory(localDir);
						try {
							SetNoBackupFlag(localDir);
						}
						catch {}
					}
				}
				catch (Exception e) {
					Debug.LogError("I/O Error: " + localDir);
					Debug.LogError("Message: " + e.Message);
				}

				try {

					// FileMode.Create overwrites any earlier copy of the asset.
					using (var fs = new FileStream(localPath, FileMode.Create)) {
						fs.Write(data, 0, data.Length);
						written = true;
					}
				}
				catch (Exception e) {
					Debug.LogError("I/O Error: " + q.Information.assetPath);
					Debug.LogError("Message: " + e.Message);
					Debug.LogError("Trace: "   + e.StackTrace);
				}

				try {
					SetNoBackupFlag(localPath);
				}
				catch {}
			}

			// Packed bundles of the wrong information type reach here unwritten and fail.
			if (!written) {
				InvokeOnDownloadFailed(q, DownloadQueue.ErrorCode.FAILED, "I/O Error: " + q.Information.assetPath);
			}
			else {
				InvokeOnSuccessful(q, data, "Done: " + q.Information.assetName);
			}

			try {
				using (q.www) {}
			}
			catch {}
		}

		/// <summary>
		/// Has an empty body, so calls to it have no effect.
		/// </summary>
		protected void SetNoBackupFlag(string path) {

		}
	#endregion
	}
}
