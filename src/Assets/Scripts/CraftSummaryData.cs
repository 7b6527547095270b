/*
 * Holds one row of a craft list and converts it to and from a loosely typed JSON dictionary keyed
 * by snake_case names. ToJSON and ParseFromJSON handle one row. The static array helpers loop over
 * a list and give each element a fresh dictionary or a fresh object. Advertisement rows carry only
 * is_advertise, so parsing leaves every other field at the constructor's defaults.
 */
using System;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// クラフト概要データ(ランキング・新着・検索などの一覧の1件)
	/// </summary>
	public class CraftSummaryData
	{
		public int CraftID { get; set; }						// クラフトID
		public string Title { get; set; }						// クラフトタイトル
		public int CategoryTagID { get; set; }					// カテゴリタグID
		public string CreatedAt { get; set; }					// 作成日時
		public int PlayedCount { get; set; }					// プレイ回数
		public int ClearedCount { get; set; }					// クリア回数
		public int MylistCount { get; set; }					// マイリスト登録回数
		public int ThumbsupCount { get; set; }					// サムズアップ回数
		public float StarAggregated { get; set; }				// ★集計
		public bool ClearFlag { get; set; }						// クリア済みフラグ
		public int ReleaseState { get; set; }					// 状態管理用
		public bool IsAdvertise { get; set; }					// 広告枠(クラフトではない行)

		/// <summary>
		/// Strings start empty rather than null, so a row parsed without title or created_at, such
		/// as an advertisement row, still yields usable empty text.
		/// </summary>
		public CraftSummaryData()
		{
			Title = string.Empty;
			CreatedAt = string.Empty;
		}

		/// <summary>
		/// JSONシリアライズ
		/// </summary>
		public void ToJSON(Dictionary<string, object> _json)
		{
			// Dictionary.Add throws ArgumentException if a key already exists, so the caller must
			// pass a dictionary that holds none of these keys; ToJsonArray passes a new one each
			// time.
			_json.Add("craft_id", CraftID);
			_json.Add("title", Title);
			_json.Add("category_tag_id", CategoryTagID);
			_json.Add("created_at", CreatedAt);
			_json.Add("played_count", PlayedCount);
			_json.Add("cleared_count", ClearedCount);
			_json.Add("mylist_count", MylistCount);
			_json.Add("thumbsup_count", ThumbsupCount);
			// Widened to double so the value reads back in ParseFromJSON, which unboxes
			// star_aggregated as a double.
			_json.Add("star_aggregated", (double)StarAggregated);
			_json.Add("clear_flag", ClearFlag);
			_json.Add("release_state", ReleaseState);
			_json.Add("is_advertise", IsAdvertise);
		}

		/// <summary>
		/// JSONパーサ(広告枠の行は is_advertise だけを持つ)
		/// </summary>
		public bool ParseFromJSON(Dictionary<string, object> _json)
		{
			// Each key is optional, and a missing key keeps the current value. Unboxing needs the
			// stored object to be exactly a long, so a boxed int throws InvalidCastException. The
			// cast to int then drops the high bits in an unchecked context, so 4294967301 becomes
			// 5.
			if (_json.ContainsKey("craft_id")) CraftID = (int)(long)_json["craft_id"];
			if (_json.ContainsKey("title")) Title = (string)_json["title"];
			if (_json.ContainsKey("category_tag_id")) CategoryTagID = (int)(long)_json["category_tag_id"];
			if (_json.ContainsKey("created_at")) CreatedAt = (string)_json["created_at"];
			if (_json.ContainsKey("played_count")) PlayedCount = (int)(long)_json["played_count"];
			if (_json.ContainsKey("cleared_count")) ClearedCount = (int)(long)_json["cleared_count"];
			if (_json.ContainsKey("mylist_count")) MylistCount = (int)(long)_json["mylist_count"];
			if (_json.ContainsKey("thumbsup_count")) ThumbsupCount = (int)(long)_json["thumbsup_count"];
			// Unboxed as Double and then narrowed to float; a value boxed as a long, such as a
			// whole number 4, throws InvalidCastException here.
			if (_json.ContainsKey("star_aggregated")) StarAggregated = (float)(Double)_json["star_aggregated"];
			if (_json.ContainsKey("clear_flag")) ClearFlag = (bool)_json["clear_flag"];
			if (_json.ContainsKey("release_state")) ReleaseState = (int)(long)_json["release_state"];
			if (_json.ContainsKey("is_advertise")) IsAdvertise = (bool)_json["is_advertise"];
			// Returns true in every case; a value of the wrong type throws instead of making this
			// return false.
			return true;
		}

		/// <summary>
		/// List<>をJSONのList<Dictionary<string, object>>に変換して返す
		/// </summary>
		public static List<Dictionary<string, object>> ToJsonArray(List<CraftSummaryData> _src)
		{
			var outputJsonArray = new List<Dictionary<string, object>>();
			foreach (CraftSummaryData _data in _src)
			{
				var craftJson = new Dictionary<string, object>();
				_data.ToJSON(craftJson);
				outputJsonArray.Add(craftJson);
			}
			return outputJsonArray;
		}

		/// <summary>
		/// JSONのList<object>を解析して戻り値を返す
		/// </summary>
		public static List<CraftSummaryData> ParseFromJsonArray(List<object> _jsonArray)
		{
			var outputData = new List<CraftSummaryData>();
			// The foreach casts each element to a dictionary, so an element of any other type
			// throws InvalidCastException; an empty list gives an empty result.
			foreach (Dictionary<string, object> craftJson in _jsonArray)
			{
				var craftData = new CraftSummaryData();
				craftData.ParseFromJSON(craftJson);
				outputData.Add(craftData);
			}
			return outputData;
		}
	}
}
