/*
 * Runs the three startup download steps described below as coroutines, keeping their state in
 * fields between calls. The asset list and manifest are fetched into memory, decoded from asset
 * bundles, handed to AssetLoadManager, and written to disk only in FinishDownloding. Diff files
 * are saved by the downloader itself, with CRC checks. The downloaded set survives across calls,
 * so a retried DownloadDiffFiles queues only files that have not yet succeeded, and Progress
 * counts them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using jp.co.zenvelia.resman.net;
using jp.co.zenvelia.resman.util;

namespace jp.co.zenvelia.resman.res
{
	/// <summary>
	/// 起動時のアセットダウンロード。AssetBundleLoaderLayerScriptが段階ごとに呼び、各段階は成否をコールバックで返す。
	/// 失敗した段階は、呼び直すとやり直す。
	///  1. DownloadInitialFiles : アセット一覧(AllAssetInformations)とマニフェストをダウンロードし、
	///                            前回ダウンロードした一覧と比べて差分を出す(AssetLoadManager.DiffAssetInformationList)
	///  2. DownloadDiffFiles    : 差分のファイルをダウンロードする(CRC32チェック付き)
	///  3. FinishDownloding     : 今回の一覧とマニフェストを保存する(次回起動時の比較の基準)
	/// </summary>
	public class ResourceDownloader : MonoBehaviour
	{
		# region Fields

		private AssetLoadManager manager;
		private AssetInformation allAssetInformationsInfo;
		private AssetInformation manifestInfo;

		// ダウンロードした一覧とマニフェスト(保存はFinishDownlodingで行う)
		private byte[] allAssetInformationsData;
		private byte[] manifestData;

		// 差分ダウンロードの対象と、ダウンロードが終わったもの
		private List<AssetInformation> diffList = new List<AssetInformation>();
		/// <summary>
		/// Filled only by success callbacks and never cleared, which is what lets a retry skip
		/// finished files.
		/// </summary>
		private readonly HashSet<AssetInformation> downloaded = new HashSet<AssetInformation>();

		# endregion

		# region Event handler

		protected void Awake()
		{
			manager = AssetLoadManager.Instance;
		}

		# endregion

		# region Property

		/// <summary>
		/// 差分ダウンロードの進行率(0～1)
		/// </summary>
		public float Progress
		{
			get
			{
				if (diffList.Count == 0)
					return 0.0f;
				// Counts the entries of diffList already in downloaded: 3 of 4 gives 0.75, and an
				// empty list gives 0.
				return (float)diffList.FindAll(x => downloaded.Contains(x)).Count / diffList.Count;
			}
		}

		# endregion

		# region Method

		/// <summary>
		/// アセット一覧とマニフェストのAsset情報をセットする
		/// </summary>
		public void InitAssetInformation(AssetInformation aaiInfo, AssetInformation manifestInfo)
		{
			this.allAssetInformationsInfo = aaiInfo;
			this.manifestInfo = manifestInfo;
		}

		/// <summary>
		/// アセット一覧とマニフェストをダウンロードし、差分を出す
		/// </summary>
		public IEnumerator DownloadInitialFiles(Action<bool> onFinished)
		{
			// 前回ダウンロードしたアセット一覧を、比較の基準として読み込む
			if (manager.GetAllDownloadedAssetInformationCount() == 0 && AssetUtil.ExistDownloadedAsset(allAssetInformationsInfo))
			{
				// Runs only when the manager holds no entries yet and a saved list exists on disk;
				// that stored list becomes the previous state to compare against.
				AllAssetInformations stored = LoadAsset<AllAssetInformations>(File.ReadAllBytes(AssetUtil.GetDownloadedAssetPath(allAssetInformationsInfo)), allAssetInformationsInfo);
				if (stored != null)
					yield return StartCoroutine(manager.SetAllDownloadedAssetInformationList(stored.assetInformations));
			}

			// アセット一覧とマニフェストは比較せず、毎回ダウンロードする
			var queues = new List<DownloadQueue>();
			queues.Add(Enqueue(allAssetInformationsInfo, false, data => allAssetInformationsData = data));
			queues.Add(Enqueue(manifestInfo, false, data => manifestData = data));
			yield return StartCoroutine(WaitForQueues(queues));
			// Any failed queue ends the step with false before anything is decoded or given to the
			// manager.
			if (!Succeeded(queues))
			{
				onFinished(false);
				yield break;
			}

			AllAssetInformations latest = LoadAsset<AllAssetInformations>(allAssetInformationsData, allAssetInformationsInfo);
			AssetBundleManifest manifest = LoadAsset<AssetBundleManifest>(manifestData, manifestInfo);
			if (latest == null || manifest == null)
			{
				Debug.LogError("ResourceDownloader: broken asset list or manifest");
				onFinished(false);
				yield break;
			}
			manager.AssetbundleManifest = manifest;

			// 前回の一覧と比べて差分を出す
			yield return StartCoroutine(manager.SetAllDownloadedAssetInformationList(latest.assetInformations));
			onFinished(true);
		}

		/// <summary>
		/// 差分のファイルをダウンロードする(ダウンロード済みのものは飛ばす)
		/// </summary>
		public IEnumerator DownloadDiffFiles(List<AssetInformation> diff, Action<bool> onFinished)
		{
			diffList = diff;
			var queues = new List<DownloadQueue>();
			foreach (var info in diff)
			{
				if (downloaded.Contains(info))
					continue;
				var target = info;
				// Copying into target gives each callback its own variable, so each success
				// records its own entry.
				queues.Add(Enqueue(target, true, data => downloaded.Add(target)));
			}
			yield return StartCoroutine(WaitForQueues(queues));
			// When nothing is left to download, the queue list is empty, the wait ends at once and
			// Succeeded returns true.
			onFinished(Succeeded(queues));
		}

		/// <summary>
		/// 今回のアセット一覧とマニフェストを保存する(次回起動時の比較の基準)
		/// </summary>
		public IEnumerator FinishDownloding(Action<bool> onFinished)
		{
			// The && stops at the first failure, so the manifest is not written when the list
			// cannot be. Because saving happens only here, a run that stops before this step
			// leaves the earlier saved list as the baseline.
			bool result = Save(allAssetInformationsInfo, allAssetInformationsData) && Save(manifestInfo, manifestData);
			onFinished(result);
			yield break;
		}

		private DownloadQueue Enqueue(AssetInformation info, bool saveToDisk, Action<byte[]> onSuccessful)
		{
			var q = new DownloadQueue(info);
			// Files bound for disk get the CRC check and auto-save; the list and manifest stay in
			// memory for LoadAsset.
			q.EnableCRCCheck = saveToDisk;
			q.EnableAutoSave = saveToDisk;
			q.callback.OnDownloadSuccessful += (queue, data) => onSuccessful(data);
			Downloader.Instance.Queue(q);
			return q;
		}

		private IEnumerator WaitForQueues(List<DownloadQueue> queues)
		{
			while (queues.Exists(q => !q.Finished))
				yield return null;
		}

		private bool Succeeded(List<DownloadQueue> queues)
		{
			bool result = true;
			// Keeps looping after a failure so that every failed URL is logged.
			foreach (var q in queues)
			{
				if (q.Result != DownloadQueue.ErrorCode.OK)
				{
					Debug.LogError("Download failed(" + q.Result + "): " + q.Url);
					result = false;
				}
			}
			return result;
		}

		// アセットバンドルのデータから、Asset情報のassetNameのアセットを取り出す
		private static T LoadAsset<T>(byte[] data, AssetInformation info) where T : UnityEngine.Object
		{
			AssetBundle bundle = AssetBundle.LoadFromMemory(data);
			if (bundle == null)
				return null;
			T asset = bundle.LoadAsset<T>(info.assetName);
			// Unloading with false frees the bundle but keeps the asset already loaded from it, so
			// the returned object stays usable.
			bundle.Unload(false);
			return asset;
		}

		private static bool Save(AssetInformation info, byte[] data)
		{
			string localPath = AssetUtil.GetDownloadedAssetPath(info);
			try
			{
				// Creates the parent folder first; any I/O exception becomes a logged false
				// instead of propagating.
				Directory.CreateDirectory(Path.GetDirectoryName(localPath));
				File.WriteAllBytes(localPath, data);
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError("I/O Error: " + info.assetPath + " : " + e.Message);
				return false;
			}
		}

		# endregion
	}
}
