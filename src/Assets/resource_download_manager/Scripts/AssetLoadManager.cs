/*
 * Loads game assets through a loader component chosen by asset location, caches them under a
 * virtual path key with reference counts, and tracks which downloaded assets differ from a stored
 * table. GetAsset returns a cached asset or creates a loader. Local synchronous loads run at once;
 * every other load waits in pendingQueue until Update starts up to LoadingThreshold loaders per
 * frame and later disposes the finished ones. ReleaseAssetRef and GC dispose assets whose count
 * reaches zero. SetAllDownloadedAssetInformationList is a coroutine: on its first run it fills the
 * table, and on later runs it compares CRC and version to build the diff list.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

using jp.co.zenvelia.resman.util;
using jp.co.zenvelia.resman.res.loader;

namespace jp.co.zenvelia.resman.res
{
	public class AssetLoadManager : MonoBehaviour
	{
		# region Fields

		static protected readonly string ASSET_SCEME_LOCAL = "local://";
		static protected readonly string ASSET_SCEME_STREAMING_ASSETS = "streamingassets://";
		static protected readonly string ASSET_SCEME_DOWNLOADED = "downloaded://";
		static protected readonly int DEFAULT_ASSET_LIST_BUFFERSIZE = 100000;
		static protected readonly int DEFAULT_LOAD_THRESHOLD = 4;

		static protected AssetLoadManager instance;
		/// <summary>
		/// Keyed by GetVirtualPathName. It stays empty until the first
		/// SetAllDownloadedAssetInformationList run fills it, and whether it is empty decides which
		/// branch that method takes.
		/// </summary>
		protected readonly Dictionary<string, AssetInformation> downloadedAssetInformationTable = new Dictionary<string, AssetInformation>(DEFAULT_ASSET_LIST_BUFFERSIZE); 
		protected readonly List<AssetInformation> diffAssetInformationList = new List<AssetInformation>(DEFAULT_ASSET_LIST_BUFFERSIZE);
		protected readonly List<AssetInformation> questionAssetList = new List<AssetInformation>(2000);
		/// <summary>
		/// queue holds loaders that Update has already started and that are waiting for IsFinished.
		/// pendingQueue holds loaders not yet started, taken from index 0 in the order they were
		/// added.
		/// </summary>
		protected readonly List<IAssetLoader> queue  = new List<IAssetLoader>(64);
        protected readonly List<IAssetLoader> pendingQueue = new List<IAssetLoader>(64);
		/// <summary>
		/// Cache of handed-out assets keyed by virtual path; each entry carries its own RefCount
		/// and Protect flag.
		/// </summary>
		protected readonly Dictionary<string,GameAsset> loaded = new Dictionary<string,GameAsset>(256);

		# endregion

		# region Event handler

		protected void Awake()
		{
			// Keeps the manager, and the loader objects parented under it, alive across scene
			// loads.
			DontDestroyOnLoad(gameObject);
		}

		# endregion // Event handler



		# region Property

		static public AssetLoadManager Instance
		{
			get 
			{ 
				// An existing component is looked up first. InitVariables runs only for a newly
				// created object, so a component found in the scene keeps a LoadingThreshold of 0
				// unless it is set elsewhere; Update's clamp still treats 0 as one loader per
				// frame.
				if (instance == null) 
				{
					Type t = typeof(AssetLoadManager);
					instance = (AssetLoadManager)FindObjectOfType(t);
					if (instance == null) {
						instance = new GameObject("ResourceLoader").AddComponent<AssetLoadManager>();
						instance.InitVariables();
					}
				}
				return instance; 
			}
		}

		public virtual void InitVariables()
		{
			// GC runs before loaded is cleared, so assets with no references are disposed rather
			// than just dropped from the table.
			this.GC();
			this.loaded.Clear();
			this.queue.Clear();
			this.pendingQueue.Clear();
			this.downloadedAssetInformationTable.Clear();
			this.diffAssetInformationList.Clear();
			this.questionAssetList.Clear();
			// Written through the static field, which the Instance getter assigns before it calls
			// this method.
			instance.LoadingThreshold = DEFAULT_LOAD_THRESHOLD;
		}

		/// <summary>
		/// ダウンロードが終了したアセットのAssetInformationList取得用
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public IEnumerator SetAllDownloadedAssetInformationList(List<AssetInformation> list)
		{
			// Millisecond is only the 0–999 part of the clock, so the difference turns negative
			// when the second rolls over, and the yield check counts that as elapsed time too.
			// Example: a start of 980 and a current value of 20 give -960, which yields.
			var startTime = DateTime.Now.Millisecond;
			Func<bool> IsTrrigerYield = ()=>
			{
				var tDistance = DateTime.Now.Millisecond - startTime;
				// Yielding once more than 50 ms have passed spreads a long list over several
				// frames.
				if(tDistance < 0 || tDistance > 50)
				{
					startTime = DateTime.Now.Millisecond;
					return true;
				}
				return false;
			};

			// DownloadedAssetInformationTableが0の時は実行しない
			if (this.downloadedAssetInformationTable.Count > 0) 
			{
				// DiffAssetが存在する場合はリストを初期化する
				var diff = this.DiffAssetInformationList;
				diff.Clear();
                this.questionAssetList.Clear();

				// ダウンロードアセット情報をループしてDiffAssetを抽出する
				foreach (var inf in list)
				{
					if(IsTrrigerYield())
						yield return null;
					// 質問方式の場合はストア
					if (inf.assetType == AssetType.Question)
					{
						// Question entries are collected before the location filter, so they are
						// gathered whatever their location.
						this.questionAssetList.Add(inf);
					}
					// AllAssetInformationとunity-managerは比較しない
					if (inf.assetType == AssetType.AllAssetInformations ||
					    inf.assetType == AssetType.AssetBundleManifest ||
					    inf.assetLocation != AssetLocation.Downloaded)
						continue;
					
					// An entry not found in the table counts as new and is reported as a diff,
					// through its parent when it belongs to one.
					var key = GetVirtualPathName(inf);
					AssetInformation nowInf = null;
					AssetInformation diffAsset = null;
					// DiffがTableに登録されている場合
					if(this.downloadedAssetInformationTable.ContainsKey(key))
						nowInf = this.downloadedAssetInformationTable[key];
					
					// Tableに登録されていない場合(アセットのAssetInformationを返す)
					if(nowInf == null)
					{
						// 親アセットが存在する場合は親のAssetInformationを返す
						if(inf.parent != null)
							diffAsset = inf.parent;
						else
							diffAsset = inf;
					}
					// ダウンロードが終了している場合
					else
					{
						var sameCrc = inf.crc32 == nowInf.crc32;
						var sameVer = inf.version == nowInf.version;
						var exist = AssetUtil.ExistDownloadedAsset(inf);
						var packed =  inf.HaveChildrenSupported();
						var nowParent = nowInf.parent;
						var parent = inf.parent;
						// バンドリングアセットの場合
						if(parent != null && nowParent != null)
						{
							sameCrc = parent.crc32 == nowParent.crc32;
							sameVer = parent.version == nowParent.version;
							// 中身のアセットが1つでもない場合は異差とみなす
							if(!exist || !sameCrc || !sameVer)
								diffAsset = parent;
						}
						// 個別アセットの場合
						else
						{
							// A standalone entry differs when its CRC or version has changed, or
							// when its file is missing and it carries no children.
							if((!exist && !packed) || (!sameCrc || !sameVer))
								diffAsset = inf;
						}
					}
					// Contains stops a parent shared by several children from being listed more
					// than once. The table entry for the key then points at the diff asset, which
					// may be the parent.
					if(diffAsset != null && !diff.Contains(diffAsset))
					{
						Debug.Log("Detected diff file: " + diffAsset.assetName);
						this.downloadedAssetInformationTable[key] = diffAsset;
						diff.Add(diffAsset);
					}
				}
			}
			else
			{
				// DiffAssetが存在する場合はリストを初期化する
				var diff = this.DiffAssetInformationList;
				diff.Clear();
                this.questionAssetList.Clear();
				// First run: every entry is stored in the table. Downloaded entries whose parent
				// or own file must be fetched go into the diff list.
				foreach (var i in list)
				{
					if(IsTrrigerYield())
						yield return null;
					this.downloadedAssetInformationTable[GetVirtualPathName(i)] = i;
					if (i.assetType == AssetType.Question)
					{
						this.questionAssetList.Add(i);
					}
					if(i.assetLocation != AssetLocation.Downloaded)
						continue;
					var parent = i.parent;
					if(parent != null)
					{
						if (diff.Contains(parent) == false)
						{
							diff.Add(parent);
						}
					}
					else
					{
						// Entries that carry children are skipped here; they reach the list only
						// as the parent of some child.
						if(i.HaveChildrenSupported())
							continue;
						// AllAssetInformationとunity-managerは比較しない
						if(i.assetType == AssetType.AllAssetInformations ||
						    i.assetType == AssetType.AssetBundleManifest ||
						    AssetUtil.ExistDownloadedAsset(i))
							continue;
						diff.Add(i);
					}
				}
			}
            
			// 質問方式のアセットリストはアセット名でソートする。
			if (this.questionAssetList.Count > 0)
            {
	            // string.Compare without options is culture-sensitive, so the order follows the
	            // current culture.
	            this.questionAssetList.Sort((AssetInformation a,AssetInformation b)=>
	            {
	            	return string.Compare(a.assetName,b.assetName);
	            });
            }

	        // Taken from the whole input list, regardless of location or diff state.
	        Func<FileType, List<AssetInformation>> extractByFileType = (FileType type) => list.FindAll(x => x.fileType == type);
	        this.AssetBundleFileList = extractByFileType(FileType.AssetBundle);
		}

		public int GetAllDownloadedAssetInformationCount()
		{
			return downloadedAssetInformationTable.Count;
		}

		/// <summary>
		/// DIFFアセットのAssetInfomationリスト
		/// </summary>
		/// <returns>The difference information list.</returns>
		public List<AssetInformation> DiffAssetInformationList
		{
			get
			{
				return diffAssetInformationList;
			}
			set
			{
				diffAssetInformationList.Clear();
				if(value != null)
					diffAssetInformationList.AddRange(value);
			}
		}

		/// <summary>
		/// バンドルファイルのAssetInfomationリスト
		/// </summary>
		/// <returns>The difference asset bundle file list.</returns>
        public List<AssetInformation> AssetBundleFileList { get; set; }

		/// <summary>
		/// 質問方式でダウンロードしたアセットリストを返す
		/// </summary>
		/// <returns>The question asset list.</returns>
		public List<AssetInformation> QuestionAssetList
		{
			get
			{
				return questionAssetList;
			}
		}

		public int QueueCount
		{
			get
			{
				return queue.Count();
			}
		}

        public int PendingQueueCount
        {
            get
            {
                return pendingQueue.Count();
            }
        }

		public bool IsLoadingFinished
		{
			get
			{
				return PendingQueueCount == 0 && QueueCount == 0;
			}
		}

		public AssetBundleManifest AssetbundleManifest { get; set; }
		public int LoadingThreshold { get; set; }

		# endregion // Property




		# region Method

		public IAssetLoader CreateLoader(AssetInformation info)
		{
			GameObject go = null;
			IAssetLoader loader = null;

			// Each location maps to its own loader component on a new GameObject. A location
			// outside these three leaves go null, and the method returns null.
			switch (info.assetLocation)
			{
			case AssetLocation.Local:
				go = new GameObject();
				if(info.enabledLoadAsync)
					loader = go.AddComponent<LocalAssetAsyncLoader>();
				else
					loader = go.AddComponent<LocalAssetLoader>();
				loader.SetAssetInformation(info);
				break;
			case AssetLocation.Downloaded:
				go = new GameObject();
				loader = go.AddComponent<DownloadedAssetLoader>();
				loader.SetAssetInformation(info);
				break;
			case AssetLocation.StreamingAssets:
				go = new GameObject();
				loader = go.AddComponent<StreamingAssetsLoader>();
				loader.SetAssetInformation(info);
				break;
			}
			if (go == null)
			{
				Debug.LogWarning("CreateLoader : NOT FOUND");
				return null;
			}
			go.name = "Loader(" + info.assetLocation + ")";
			// Parenting under the manager places the loader under its DontDestroyOnLoad root.
			go.transform.SetParent(this.gameObject.transform);
			return loader;
		}

		/// <summary>
		/// Gets the asset.
		/// </summary>
		/// <returns>The asset.</returns>
		/// <param name="assetName">Asset name.</param>
		/// <param name="assetPath">Asset path.</param>
		/// <param name="location">Location.</param>
		/// <param name="fileType">File type.</param>
		/// <param name="assetType">Asset type.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public virtual GameAsset GetAsset<T>(string assetName, string assetPath, AssetLocation location, FileType fileType, AssetType assetType) where T : AssetInformation
		{
			var info = ScriptableObject.CreateInstance<T>() as AssetInformation;
			info.assetName = assetName;
			info.assetPath = assetPath ;
			info.assetLocation = location;
			info.fileType = fileType;
			info.assetType = assetType;
			return this.GetAsset(info);
		}


		/// <summary>
		/// Gets the asset.
		/// </summary>
		/// <returns>The asset.</returns>
		/// <param name="info">Information.</param>
		public virtual GameAsset GetAsset(AssetInformation info)
		{
			string key = GetVirtualPathName(info);
			GameAsset asset;
			// A cache hit adds a reference unless the asset is protected; a protected asset's
			// count is left as it is.
			if (this.loaded.ContainsKey(key))
			{
				asset = this.loaded[key];
				if (!asset.Protect)
					asset.RefCount += 1;
				return asset;
			}

			IAssetLoader loader = CreateLoader(info);
			if (loader != null)
			{
				loader.SetAssetInformation(info);
				// Only synchronous local assets load within this call, and their loader is
				// disposed right after. Everything else is queued, so the returned asset may not
				// be loaded yet.
				if (info.enabledLoadAsync == false)
				{
					// Load synchronous when the location on the local.
					if (info.assetLocation == AssetLocation.Local)
					{
						loader.Load();
						loader.Dispose();
					}
					else
					{
						pendingQueue.Add(loader);
					}
				}
				else
				{
					pendingQueue.Add(loader);
				}
				// The asset object is taken from the loader before loading finishes and is cached
				// with one reference.
				asset = loader.GetAsset();
				asset.RefCount = 1;
				this.loaded[key] = asset;
				return asset;
			}
			Debug.LogError("LOADER NOT FOUND : " + info.assetPath);
			return null;
		}
	
		public GameAsset ReleaseAssetRef(GameAsset res)
		{
			if (res == null)
				return null;
			// Returns null once the last reference is released and the asset is disposed, so
			// callers can overwrite their field with the result. Protected assets and assets with
			// a count of zero come back unchanged.
			if (!res.Protect && res.RefCount > 0)
			{
				res.RefCount -= 1;
				if (res.RefCount == 0)
				{
					loaded.Remove(GetVirtualPathName(res.AssetInformation));
					res.Dispose();
					return null;
				}
			}
			return res;
		}

		/// <summary>
		/// アセット情報からVirtualPathを取得
		/// </summary>
		/// <returns>The virtual path name.</returns>
		/// <param name="inf">Inf.</param>
		private static string GetVirtualPathName(AssetInformation inf)
		{
			string key = string.Empty;
			switch (inf.assetLocation)
			{
			case AssetLocation.Local:
				key += ASSET_SCEME_LOCAL;
				break;
			case AssetLocation.Downloaded:
				key += ASSET_SCEME_DOWNLOADED;
				break;
			case AssetLocation.StreamingAssets:
				key += ASSET_SCEME_STREAMING_ASSETS;
				break;
			}

			switch (inf.fileType)
			{
			case FileType.Asset:
				key += "UnityAsset/";
				break;
			case FileType.AssetBundle:
				key += "AssetBundle/";
				break;
			case FileType.Binary:
				key += "Binary/";
				break;
			}
			return key + inf.assetPath;
		}

		protected virtual void Update()
		{
			// Starts at most LoadingThreshold pending loaders per frame, and at least one.
			// Example: a threshold of 4 with 10 pending starts 4 and leaves 6.
			var loadCount = Math.Min(LoadingThreshold, PendingQueueCount);
			loadCount = Math.Max(loadCount, 1);
			
			for (int i = 0; i < loadCount && PendingQueueCount > 0; i++)
			{
				var loader = pendingQueue[0];
				loader.Load();
				queue.Add(loader);
				pendingQueue.RemoveAt(0); 
			}
			
			if (QueueCount == 0)
				return;

			// The check count is recomputed from what is still pending. With 6 pending and a
			// threshold of 4, the first 4 active loaders are examined; with none pending the count
			// is 1, so only the front loader is checked each frame.
			loadCount = Math.Min(LoadingThreshold, PendingQueueCount);
			loadCount = Math.Max(loadCount, 1);
            int idx = 0;
			while(idx < loadCount && idx < QueueCount)
			{
			    // Removing at idx shifts the next loader into the same slot, so idx advances only
			    // when the loader there is still running.
			    if (queue[idx].IsFinished())
			    {
			        queue[idx].Dispose();
			        queue.RemoveAt(idx);
			    }
			    else
			    {
                    idx++;
			    }
			}
		}

		public void GC()
		{
			// Iterates over a copy of the keys so entries can be removed during the loop. Any
			// asset with a RefCount of 0 or less is disposed, protected ones included.
			lock(this)
			{
				foreach (string key in loaded.Keys.ToList())
				{
					var asset = loaded[key];
					if(asset.RefCount <= 0)
					{
						asset.Dispose();
						loaded.Remove(key);
						Debug.LogWarning("GC: " + GetVirtualPathName(asset.AssetInformation));
					}
				}
			}
		}

		public virtual void Dump()
		{
			lock(this)
			{
				Debug.Log("------------------ DUMP BEGIN ------------------");
				// Logs each cached key with its load result, its reference count and a marker for
				// protected assets.
				foreach (string key in loaded.Keys)
				{
					var asset = loaded[key];
					var s = key + "=Stat:" + asset.Result + " Ref:" + asset.RefCount;
					if (asset.Protect)
						s += " *Protected";
					Debug.Log(s);
				}
				Debug.Log("------------------ DUMP END ------------------");
			}
		}
		# endregion // Method
	}
}
