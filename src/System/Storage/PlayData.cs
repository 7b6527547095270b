/*
 * Holds a player's record for one entry (play and replay counts plus an optional clear result) and
 * a sort entry, and converts each to and from string-keyed dictionaries of boxed values. ToJSON
 * writes into a dictionary the caller supplies, and PlayData nests ClearData as its own
 * sub-dictionary. ParseFromJSON reads the same keys back. The static array helpers map a list
 * element by element in both directions, so a list passed through ToJsonArray and then
 * ParseFromJsonArray keeps its order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// プレイ結果
    /// やったことあるかどうかは、数で判断する
    /// クリア結果も出せるようにすると、結果に時も共通で使える
    /// </summary>
    public class PlayData
    {
        /// <summary>
        /// These key strings are shared by ToJSON and ParseFromJSON, so changing one stops
        /// dictionaries written under the old key from being read.
        /// </summary>
        private const string KEY_PLAY_COUNT = "play_count";
        private const string KEY_REPLAY_COUNT = "replay_count";
        private const string KEY_CLEAR_DATA = "clear_data";

        public PlayData()
        {

        }

        /// <summary>
        /// プレイ回数
        /// </summary>
        public int PlayCount { get; set; }
        /// <summary>
        /// リプレイ回数
        /// </summary>
        public int ReplayCount { get; set; }

        /// <summary>
        /// クリアデータ
        /// </summary>
        public ClearData ClearData { get; set; }

        /// <summary>
        /// Entries are added with Dictionary.Add, so target must not already hold these keys or an
        /// ArgumentException is thrown. The clear_data key is always written, holding null when
        /// there is no clear result, so every entry has the same key set.
        /// </summary>
        public virtual void ToJSON(Dictionary<string, object> target)
        {
            target.Add(KEY_PLAY_COUNT, PlayCount);
            target.Add(KEY_REPLAY_COUNT, ReplayCount);
            if (ClearData != null)
            {
                var tmp = new Dictionary<string, object>();
                ClearData.ToJSON(tmp);
                target.Add(KEY_CLEAR_DATA, tmp);
            }
            else
            {
                target.Add(KEY_CLEAR_DATA, null);
            }
        }
        /// <summary>
        /// Counts must be boxed as Int64, since unboxing an int or a double throws
        /// InvalidCastException. Both count keys must be present or KeyNotFoundException is thrown.
        /// The method always returns true, and failures show only as exceptions.
        /// </summary>
        public virtual bool ParseFromJSON(Dictionary<string, object> json)
        {
            PlayCount = (int)(Int64)json[KEY_PLAY_COUNT];
            ReplayCount = (int)(Int64)json[KEY_REPLAY_COUNT];
            // A missing or null clear_data leaves ClearData as it was, which is null on a freshly
            // constructed instance such as those ParseFromJsonArray creates.
            if (json.ContainsKey(KEY_CLEAR_DATA) && json[KEY_CLEAR_DATA] != null)
            {
                ClearData = new ClearData();
                ClearData.ParseFromJSON((Dictionary<string, object>)json[KEY_CLEAR_DATA]);
            }

            return true;
        }

        /// <summary>
        /// One new dictionary is built per item, and an empty list gives an empty list.
        /// </summary>
        public static List<Dictionary<string, object>> ToJsonArray(List<PlayData> src)
        {
            var tmp = new List<Dictionary<string, object>>();
            foreach (var item in src)
            {
                var x = new Dictionary<string, object>();
                item.ToJSON(x);
                tmp.Add(x);
            }
            return tmp;
        }

        public static List<PlayData> ParseFromJsonArray(List<object> jsonArray)
        {
            var cleardataList = new List<PlayData>();
            // The foreach cast requires every element to be a Dictionary<string, object>, and any
            // other element throws InvalidCastException.
            foreach (Dictionary<string, object> json in jsonArray)
            {
                var cleardata = new PlayData();
                cleardata.ParseFromJSON(json);

                cleardataList.Add(cleardata);
            }


            return cleardataList;
        }
    }

    /// <summary>
    /// クリアデータ
    /// </summary>
    public class ClearData
    {
        /// <summary>
        /// ClearData is written with only draw_count and mass, and it is the nested value stored
        /// under clear_data.
        /// </summary>
        private const string KEY_DRAW_COUNT = "draw_count";
        private const string KEY_MASS = "mass";
        public ClearData()
        {

        }
        
        /// <summary>
        /// クリアの実行回数
        /// クリア時に処理が実行されたカウント数。最短実行時と最少回数は違うので。
        /// </summary>
        public int DrawCount { get; set; }

        /// <summary>
        /// クリア結果の合計コスト
        /// 使用することは無いと思うけど、diff3の個数ランキングはなくてもいいように。
        /// </summary>
        public int Mass { get; set; }

        public void ToJSON(Dictionary<string, object> target)
        {
            target.Add(KEY_DRAW_COUNT, DrawCount);
            target.Add(KEY_MASS, Mass);
        }
        public bool ParseFromJSON(Dictionary<string, object> json)
        {
            DrawCount = (int)(Int64)json[KEY_DRAW_COUNT];
            Mass = (int)(Int64)json[KEY_MASS];
            return true;
        }

        public static List<Dictionary<string, object>> ToJsonArray(List<ClearData> src)
        {
            var tmp = new List<Dictionary<string, object>>();
            foreach (var item in src)
            {
                var x = new Dictionary<string, object>();
                item.ToJSON(x);
                tmp.Add(x);
            }
            return tmp;
        }

        public static List<ClearData> ParseFromJsonArray(List<object> jsonArray)
        {
            var cleardataList = new List<ClearData>();
            foreach (Dictionary<string, object> json in jsonArray)
            {
                var cleardata = new ClearData();
                cleardata.ParseFromJSON(json);

                cleardataList.Add(cleardata);
            }


            return cleardataList;
        }
    }

    /// <summary>
    /// 並び替え情報
    /// </summary>
    public class SortData
    {
        private const string KEY_TARGET_ID = "target_id";
        private const string KEY_ORDER = "order";
        public SortData()
        {

        }

        public int TargetID { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Writes target_id and order, and the same duplicate-key rule as the other ToJSON methods
        /// applies.
        /// </summary>
        public void ToJSON(Dictionary<string, object> target)
        {
            target.Add(KEY_TARGET_ID, TargetID);
            target.Add(KEY_ORDER, Order);
        }
        public bool ParseFromJSON(Dictionary<string, object> json)
        {
            TargetID = (int)(Int64)json[KEY_TARGET_ID];
            Order = (int)(Int64)json[KEY_ORDER];
            return true;
        }

        public static List<Dictionary<string, object>> ToJsonArray(List<SortData> src)
        {
            var tmp = new List<Dictionary<string, object>>();
            foreach (var item in src)
            {
                var x = new Dictionary<string, object>();
                item.ToJSON(x);
                tmp.Add(x);
            }
            return tmp;
        }

        /// <summary>
        /// Mirrors ToJsonArray: the output keeps the input order, and each element must be a
        /// Dictionary&lt;string, object&gt;.
        /// </summary>
        public static List<SortData> ParseFromJsonArray(List<object> jsonArray)
        {
            var sortdataList = new List<SortData>();
            foreach (Dictionary<string, object> json in jsonArray)
            {
                var sortdata = new SortData();
                sortdata.ParseFromJSON(json);

                sortdataList.Add(sortdata);
            }
            return sortdataList;
        }
    }
}
