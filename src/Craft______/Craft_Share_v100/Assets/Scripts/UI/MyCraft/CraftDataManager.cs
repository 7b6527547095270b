/*
 * Keeps the shared registry of CraftDataInfo objects in a singleton component. The component is
 * created on first access, kept across scene loads, and loads the saved mylist from
 * CraftPlayerPrefs as it starts. Lookups search the mylist first, then a recently-used cache
 * capped at 500 entries. Each hit moves to the end of the cache, and the oldest entry is evicted
 * when the cache is full. The mylist is saved as JSON under "mylist_json". AddMylist and
 * ApplyDeleteList save, while RemoveMylist alone does not. A separate delete list holds mylist
 * removals that are pending until ApplyDeleteList runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class CraftDataManager : MonoBehaviour
	{
		private const int MAX_CACHE_SIZE = 500;

		private static CraftDataManager m_Instance;
		private List<CraftDataInfo> m_CraftDataInfoList; // キャッシュ
		private List<CraftDataInfo> m_Mylist; // マイリスト用
		private List<CraftDataInfo> m_DeleteList; // マイリスト削除用

		protected static CraftDataManager Instance
		{
			get
			{
				if (m_Instance == null)
				{
					GameObject obj = new GameObject("CraftDataManager");
					m_Instance = obj.AddComponent<CraftDataManager>();
					DontDestroyOnLoad(obj);
					// m_Instance is already assigned and Awake has already created the lists by
					// this point, so the Instance calls inside LoadMylist do not create a second
					// object.
					LoadMylist();
				}

				return m_Instance;
			}
		}

		public static void Release()
		{
			if (m_Instance != null)
			{
				Destroy(m_Instance.gameObject);
				// The next Instance access builds a new object and reloads the mylist from prefs.
				// Removals that were not saved are therefore lost.
				m_Instance = null;
			}
		}

		private void Awake()
		{
			m_CraftDataInfoList = new List<CraftDataInfo>(MAX_CACHE_SIZE);
			// m_DeleteList is not created here. Null means there are no pending deletions.
			m_Mylist = new List<CraftDataInfo>(100);
		}

		/// <summary>
		/// Craftの情報を取得する
		/// </summary>
		/// <param name="_craftId"></param>
		/// <param name="_orCreate"></param>
		/// <returns></returns>
		public static CraftDataInfo GetCraftDataInfo(int _craftId, bool _orCreate = false)
		{
			// Mylist entries are searched first, so they stay reachable even after being evicted
			// from the cache.
			CraftDataInfo info = null;

			// マイリストから検索
			info = Instance.m_Mylist.FirstOrDefault(_i => _i.CraftID == _craftId);

			// マイリストにないなら通常リストから検索
			if (info == null)
				info = Instance.m_CraftDataInfoList.FirstOrDefault(_i => _i.CraftID == _craftId);

			// なかったら作成する
			if (info == null)
			{
				// Without _orCreate, an unknown ID returns null and nothing is added to the cache.
				if (_orCreate)
					info = new CraftDataInfo(_craftId);
			}

			// リストの最後尾に移動
			if (info != null)
			{
				// Keeps the cache at no more than 500 entries. An existing entry is removed first,
				// bringing 500 down to 499, so nothing is evicted. A new entry arriving at 500
				// evicts index 0, the least recently used.
				Instance.m_CraftDataInfoList.Remove(info);

				// 上限を超えていたら先頭のデータを削除
				if (Instance.m_CraftDataInfoList.Count >= MAX_CACHE_SIZE)
					Instance.m_CraftDataInfoList.RemoveAt(0);

				Instance.m_CraftDataInfoList.Add(info);
			}

			return info;
		}

		/// <summary>
		/// ランキング系のデータで情報を更新し、結果を返す
		/// </summary>
		/// <param name="_summaryData"></param>
		/// <returns></returns>
		public static CraftDataInfo UpdateCraftDataInfo(CraftSummaryData _summaryData)
		{
			if (_summaryData == null)
				return null;

			// Passes true for _orCreate, so info is never null and the update can run directly.
			CraftDataInfo info = GetCraftDataInfo(_summaryData.CraftID, true);
			info.UpdateFromSummaryData(_summaryData);

			return info;
		}

		/// <summary>
		/// マイリスト情報で情報を更新し、結果を返す
		/// </summary>
		/// <param name="_mylistData"></param>
		/// <returns></returns>
		public static CraftDataInfo UpdateCraftDataInfo(CraftMylistData _mylistData)
		{
			if (_mylistData == null)
				return null;

			CraftDataInfo info = GetCraftDataInfo(_mylistData.CraftID, true);
			info.UpdateFromMylistData(_mylistData);

			return info;
		}

		/// <summary>
		/// 詳細情報で情報を更新し、結果を返す
		/// </summary>
		/// <param name="_detailData"></param>
		/// <returns></returns>
		public static CraftDataInfo UpdateCraftDataInfo(CraftDetailData _detailData)
		{
			if (_detailData == null)
				return null;

			CraftDataInfo info = GetCraftDataInfo(_detailData.CraftID, true);
			info.UpdateFromDetailData(_detailData);

			return info;
		}

		/// <summary>
		/// マイリストに追加する(重複チェックあり)
		/// </summary>
		/// <param name="_craftId"></param>
		/// <returns>追加に成功したかどうか</returns>
		public static bool AddMylist(int _craftId)
		{
			// Looks up without creating, so an ID that is not cached gives null and the add
			// returns false.
			CraftDataInfo info = GetCraftDataInfo(_craftId);
			return AddMylist(info);
		}

		/// <summary>
		/// マイリストに追加する(重複チェックあり)
		/// </summary>
		/// <param name="_info"></param>
		/// <returns>追加に成功したかどうか</returns>
		public static bool AddMylist(CraftDataInfo _info)
		{
			// Duplicates are detected by CraftID, not by object reference.
			if (_info != null
				&& !ContainsMylist(_info.CraftID))
			{
				Instance.m_Mylist.Add(_info);

				_info.SetMylistFlag(true);
				SaveMylist();
				return true;
			}

			return false;
		}

		/// <summary>
		/// マイリストから削除する
		/// </summary>
		/// <param name="_craftId"></param>
		/// <returns></returns>
		public static bool RemoveMylist(int _craftId)
		{
			CraftDataInfo info = GetCraftDataInfo(_craftId);
			return RemoveMylist(info);
		}

		/// <summary>
		/// マイリストから削除する
		/// </summary>
		/// <param name="_info"></param>
		/// <returns></returns>
		public static bool RemoveMylist(CraftDataInfo _info)
		{
			// Removes by reference. It does not save and does not clear the info's MylistFlag.
			return _info != null && Instance.m_Mylist.Remove(_info);
		}

		/// <summary>
		/// マイリストにアクセスする
		/// </summary>
		/// <param name="_index"></param>
		/// <returns></returns>
		public static CraftDataInfo GetMylist(int _index)
		{
			if (_index < 0 || _index >= Instance.m_Mylist.Count)
				return null;

			return Instance.m_Mylist[_index];
		}

		/// <summary>
		/// マイリストに指定CraftIDが含まれるかチェック
		/// </summary>
		/// <param name="_craftId"></param>
		/// <returns></returns>
		public static bool ContainsMylist(int _craftId)
		{
			return Instance.m_Mylist.Any(_info => _info.CraftID == _craftId);
		}

		/// <summary>
		/// マイリストをCraftPlayerPrefsに保存する
		/// </summary>
		public static void SaveMylist()
		{
			// Saves only what GetMylistData captures for each entry, in mylist order.
			List<CraftMylistData> dataList = Instance.m_Mylist.Select(_data => _data.GetMylistData()).ToList();
			string json = MiniJSON.Json.Serialize(CraftMylistData.ToJsonArray(dataList));

			CraftPlayerPrefs.SetString("mylist_json", json);
		}

		/// <summary>
		/// マイリストをCraftPlayerPrefsから読み込む
		/// </summary>
		private static void LoadMylist()
		{
			// When nothing has been saved yet, "[]" is used, so the mylist starts empty.
			string json = CraftPlayerPrefs.GetString("mylist_json", "[]");
			List<CraftMylistData> list = CraftMylistData.ParseFromJsonArray((List<object>)MiniJSON.Json.Deserialize(json));

			list.ForEach(delegate (CraftMylistData _data)
			{
				// Each entry is created or refreshed in the cache through the mylist-data update
				// and added directly. This bypasses AddMylist, so there is no duplicate check, no
				// save and no MylistFlag change.
				Instance.m_Mylist.Add(UpdateCraftDataInfo(_data));
			});
		}

		/// <summary>
		/// マイリストの数を数える
		/// </summary>
		/// <returns></returns>
		public static int CountMylist()
		{
			return Instance.m_Mylist.Count;
		}

		/// <summary>
		/// マイリストに登録したIDを配列にして返す
		/// </summary>
		/// <returns></returns>
		public static int[] GetMylistIDList()
		{
			return Instance.m_Mylist.Select(_info => _info.CraftID).ToArray();
		}

		/// <summary>
		/// IDリストをマイリストに追加する
		/// </summary>
		/// <param name="_list"></param>
		public static void SetMylistIDList(List<int> _list)
		{
			_list.ForEach(delegate (int _id)
			{
				// Unknown IDs become placeholder entries that hold only an ID. Each successful add
				// saves immediately, so n new IDs cause n saves.
				AddMylist(GetCraftDataInfo(_id, true));
			});
		}

		/// <summary>
		/// 削除リストを保持する(あとで取り消して戻したい場合などに使用)
		/// </summary>
		/// <param name="_list"></param>
		public static void SetDeleteList(List<CraftDataInfo> _list)
		{
			// Keeps the caller's list object itself, so later changes made through either
			// reference affect both.
			Instance.m_DeleteList = _list;
		}

		/// <summary>
		/// 削除リストにアイテムを加える
		/// </summary>
		/// <param name="_info"></param>
		public static void AddDeleteList(CraftDataInfo _info)
		{
			if (Instance.m_DeleteList == null)
				Instance.m_DeleteList = new List<CraftDataInfo>();

			Instance.m_DeleteList.Add(_info);
		}

		/// <summary>
		/// 削除リストをクリア
		/// </summary>
		public static void ClearDeleteList()
		{
			if (Instance.m_DeleteList == null)
				return;

			// Clears the held list object in place, which also empties a list that was passed in
			// through SetDeleteList.
			Instance.m_DeleteList.Clear();
			Instance.m_DeleteList = null;
		}

		/// <summary>
		/// 削除リストの大きさを返す
		/// </summary>
		/// <returns></returns>
		public static int CountDeleteList()
		{
			if (Instance.m_DeleteList == null)
				return 0;

			return Instance.m_DeleteList.Count;
		}

		/// <summary>
		/// 削除リストをマイリストから削除する
		/// </summary>
		public static void ApplyDeleteList()
		{
			if (Instance.m_DeleteList == null)
				return;

			Instance.m_DeleteList.ForEach(delegate (CraftDataInfo _info)
			{
				// Entries that are no longer in the mylist are skipped. The delete list is not
				// cleared here, so calling ClearDeleteList afterwards is up to the caller.
				RemoveMylist(_info);
			});

			// Saves once after all removals, because RemoveMylist does not save by itself.
			SaveMylist();
		}
	}
}
