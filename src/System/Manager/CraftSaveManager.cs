/*
 * Holds one saved craft: its deployed parts, goal and floor condition dictionaries, clear flag,
 * small and large thumbnails, and the title, category tag and description text. An instance comes
 * either from CreateData, which takes live values from the caller, or from Load, which fills a
 * fresh object through ParseFromJSON from a dictionary of deserialized JSON. ToJSON writes the
 * same fields back under the same keys, with numbers boxed as Int64 so that ParseFromJSON's casts
 * accept them on the next load. UpdateThumbnail, UpdateInfo and UpDateCleared change the held
 * values between load and save.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft {
    /// <summary>
    /// 作品データの管理クラス
    /// </summary>
	public class PartsStorageManager {

        /// <summary>
        /// Each key is shared by ParseFromJSON and ToJSON, so data saved under a renamed key is
        /// skipped on load and that field keeps its default.
        /// </summary>
        private const string KEY_DATA_VERSION = "craft_data_version";
        private const string KEY_SAVE_TIME = "save_time";
        private const string KEY_PARTS_NUM = "parts_num";
        private const string KEY_PARTS_LIST = "parts_list";
        private const string KEY_GOAL_CONDITION = "goal_condition";
        private const string KEY_FLOOR_CONDITION = "floor_condition";
        private const string KEY_CLEARED_FLAG = "cleared_flag";
        private const string KEY_THUMBNAIL = "thumbnail";
        private const string KEY_THUMBNAIL_LARGE = "thumbnail_large";

        private const string KEY_TITLE = "title";
        private const string KEY_CATEGORY_TAG_ID = "category_tag_id";
        private const string KEY_DESCRIPTION = "description";
        private const string KEY_PUBLIC_FLAG = "craft_public_flag";

        // 現状のバージョン
        private const int NOW_SAVE_VERSION = 1;

        // バージョン情報
        private int m_SaveDataVersion;

        private string m_SaveTime = string.Empty;
        /// <summary>
        /// Set from the caller or from the saved value and never recomputed from m_PartsList, so it
        /// can differ from PartsList.Count.
        /// </summary>
        private int m_PartsNum;
        /// <summary>
        /// Starts as an empty list, but CreateData and ParseFromJSON replace it; CreateData keeps
        /// the caller's own list, so later changes to that list show here.
        /// </summary>
        private List<DeployParts> m_PartsList = new List<DeployParts>();
        /// <summary>
        /// These stay null until CreateData or ParseFromJSON sets them; loading data that lacks a
        /// key leaves the matching field null.
        /// </summary>
        private Dictionary<string, object> m_GoalCondition;
        private Dictionary<string, object> m_FloorConditon;
        private Dictionary<string, object> m_ThumbnailSmall;
        private Dictionary<string, object> m_ThumbnailLarge;

        // クリアしているかどうか
        private bool m_IsCleared;

        // IDパーツに新たに加えた分
        private string m_TitleText = string.Empty;
        private int m_CategoryTag;
        private string m_CommentText = string.Empty;

        //--------------------- 
        // getter 
        public string SaveTime { get { return m_SaveTime; } }
        public int PartsNum { get { return m_PartsNum; } }
        /// <summary>
        /// These return the held references, so a caller that changes the list or a dictionary
        /// changes what ToJSON later saves.
        /// </summary>
        public List<DeployParts> PartsList { get { return m_PartsList; } }
        public Dictionary<string, object> GoalConditon { get { return m_GoalCondition; } }
        public Dictionary<string, object> FloorConditon { get { return m_FloorConditon; } }
        public Dictionary<string, object> ThumbnailSmall { get { return m_ThumbnailSmall; } }
        public Dictionary<string, object> ThumbnailLearge { get { return m_ThumbnailLarge; } }
        public bool IsCleared { get { return m_IsCleared; } }

        public string TitleText { get { return m_TitleText; } }
        public int CategoryTag { get { return m_CategoryTag; } }
        public string CommentText { get { return m_CommentText; } }

        /// <summary>
        /// 保存用データ作成
        /// </summary>
        public static PartsStorageManager CreateData(
            int _length, List<DeployParts> _list, Dictionary<string, object> _goal,
            Dictionary<string, object> _floor, bool _isCleard, Dictionary<string, object> _captureSmall, Dictionary<string, object> _captureLarge,
            string _title, int _tag, string _comment)
        {
            // The list and dictionaries are kept by reference, not copied, and the version is
            // always set to the current one.
            var tmp = new PartsStorageManager();

            tmp.m_SaveDataVersion = NOW_SAVE_VERSION;
            // Uses the local clock and the current culture's format, so the text may not parse
            // back the same way under another culture.
            tmp.m_SaveTime = DateTime.Now.ToString();
            tmp.m_PartsNum = _length;
            tmp.m_PartsList = _list;
            tmp.m_GoalCondition = _goal;
            tmp.m_FloorConditon = _floor;
            tmp.m_IsCleared = _isCleard;
            tmp.m_ThumbnailSmall = _captureSmall;
            tmp.m_ThumbnailLarge = _captureLarge;
            tmp.m_TitleText = _title;
            tmp.m_CategoryTag = _tag;
            tmp.m_CommentText = _comment;

            return tmp;
        }

        /// <summary>
        /// クラフトデータを作成して返す
        /// </summary>
        /// <param name="_craftData"></param>
        /// <returns></returns>
        public static PartsStorageManager Load(Dictionary<string, object> _craftData)
        {
        	// A null input yields null rather than an empty object, so callers must check the
        	// result.
        	if (_craftData == null) {
                Debug.Log("savedata null");
                return null;
            }

            // ParseFromJSON sets only fields whose keys exist, so the rest keep the defaults:
            // empty strings, an empty parts list, zero, false and null dictionaries.
            var unitData = new PartsStorageManager();
 			unitData.ParseFromJSON (_craftData);


            return unitData;
        }

        /// <summary>
        /// JSONのデシリアライズ
        /// </summary>
        public void ParseFromJSON(Dictionary<string, object> _craftData)
        {
            // バージョン情報
            if (_craftData.ContainsKey(KEY_DATA_VERSION)) m_SaveDataVersion = (int)(Int64)_craftData[KEY_DATA_VERSION];
            if (_craftData.ContainsKey(KEY_SAVE_TIME)) m_SaveTime = (string)_craftData[KEY_SAVE_TIME];
            // Numbers are unboxed as Int64 and then narrowed to int, so the stored value must be
            // boxed as exactly Int64, as ToJSON writes it; a boxed int or double throws
            // InvalidCastException. Outside int range the default unchecked narrowing keeps only
            // the low 32 bits.
            if (_craftData.ContainsKey(KEY_PARTS_NUM)) m_PartsNum = (int)(Int64)_craftData[KEY_PARTS_NUM];
            // The list is rebuilt by DeployParts.ParseFromJsonArray, the counterpart of the
            // ToJsonArray call in ToJSON.
            if (_craftData.ContainsKey(KEY_PARTS_LIST)) m_PartsList = DeployParts.ParseFromJsonArray((List<object>)_craftData[KEY_PARTS_LIST]);
            if (_craftData.ContainsKey(KEY_GOAL_CONDITION)) m_GoalCondition = (Dictionary<string, object>)_craftData[KEY_GOAL_CONDITION];
            if (_craftData.ContainsKey(KEY_FLOOR_CONDITION)) m_FloorConditon = (Dictionary<string, object>)_craftData[KEY_FLOOR_CONDITION];
            // A key present with a null value throws here and in the numeric unboxing casts, while
            // the reference-type casts just store null.
            if (_craftData.ContainsKey(KEY_CLEARED_FLAG)) m_IsCleared = (bool)_craftData[KEY_CLEARED_FLAG];
            if (_craftData.ContainsKey(KEY_THUMBNAIL)) m_ThumbnailSmall = (Dictionary<string, object>)_craftData[KEY_THUMBNAIL];
            if (_craftData.ContainsKey(KEY_THUMBNAIL_LARGE)) m_ThumbnailLarge = (Dictionary<string, object>)_craftData[KEY_THUMBNAIL_LARGE];


            if (_craftData.ContainsKey(KEY_TITLE)) m_TitleText = (string)_craftData[KEY_TITLE];
            if (_craftData.ContainsKey(KEY_CATEGORY_TAG_ID)) m_CategoryTag = (int)(Int64)_craftData[KEY_CATEGORY_TAG_ID];
            if (_craftData.ContainsKey(KEY_DESCRIPTION)) m_CommentText = (string)_craftData[KEY_DESCRIPTION];
        }

        public void ToJSON(Dictionary<string, object> _craftData)
        {
            // Add throws ArgumentException if a key is already present, so the target dictionary
            // must not yet hold any of these keys. The version written is always the current one,
            // and the save time is taken fresh rather than copied from m_SaveTime.
            _craftData.Add(KEY_DATA_VERSION, (Int64)NOW_SAVE_VERSION);
            _craftData.Add(KEY_SAVE_TIME, (DateTime.Now.ToString()));
            _craftData.Add(KEY_PARTS_NUM, (Int64)m_PartsNum);
            _craftData.Add(KEY_PARTS_LIST, DeployParts.ToJsonArray(m_PartsList));
            // Dictionaries are stored by reference and null fields are written as null values,
            // which read back as null.
            _craftData.Add(KEY_GOAL_CONDITION, m_GoalCondition);
            _craftData.Add(KEY_FLOOR_CONDITION, m_FloorConditon);
            _craftData.Add(KEY_CLEARED_FLAG, m_IsCleared);
            _craftData.Add(KEY_THUMBNAIL, m_ThumbnailSmall);
            _craftData.Add(KEY_THUMBNAIL_LARGE, m_ThumbnailLarge);

            _craftData.Add(KEY_TITLE, m_TitleText);
            _craftData.Add(KEY_CATEGORY_TAG_ID, (Int64)m_CategoryTag);
            _craftData.Add(KEY_DESCRIPTION, m_CommentText);
        }

        /// <summary>
        /// サムネイルの更新
        /// </summary>
        /// <param name="_small"></param>
        /// <param name="_large"></param>
        public void UpdateThumbnail(Texture2D _small = null, Texture2D _large = null)
        {
            // Each texture is encoded to PNG together with its size and turned into a dictionary
            // by ThumbnailData.Save; a null argument keeps the thumbnail already held, so either
            // size can be updated alone.
            if (_small != null) {
                var thumbnailSmall_Save = new ThumbnailData(_small.EncodeToPNG(), _small.width, _small.height);
                this.m_ThumbnailSmall = thumbnailSmall_Save.Save();
            }
            if (_large != null) {
                var thumbnailLarge_Save = new ThumbnailData(_large.EncodeToPNG(), _large.width, _large.height);
                this.m_ThumbnailLarge = thumbnailLarge_Save.Save();
            }
        }

        /// <summary>
        /// クラフト情報の更新
        /// </summary>
        /// <param name="_clear">クリアかどうか</param>
        /// <param name="_title">タイトル文字</param>
        /// <param name="_tag">タグ</param>
        ///  <param name="_comment">コメント文字</param> 
        public void UpdateInfo(bool _clear, string _title, int _tag, string _comment)
        {
            // Replaces all four values together; a null text is stored as is and ToJSON then saves
            // it as null.
            m_IsCleared = _clear;
            m_TitleText = _title;
            m_CategoryTag = _tag;
            m_CommentText = _comment;
        }

        /// <summary>
        /// クリア状態の更新（クリアだとtrue）
        /// </summary>
        /// <param name="_clear"></param>
        public void UpDateCleared(bool _clear)
        {
            // Changes only the clear flag, leaving title, tag and comment as they were.
            m_IsCleared = _clear;
        }
    }
}
