/*
 * Converts one mylist entry to and from the dictionary form used for JSON, and whole lists to and
 * from arrays of such dictionaries. Every field has a fixed key. ParseFromJSON expects each key to
 * be present, holding the type the JSON parser produces.
 */
using System;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// マイリストに保存するクラフトの情報(CraftPlayerPrefs の "mylist_json" に配列で保存する)
	/// </summary>
	public class CraftMylistData
	{
		private const string KEY_CRAFT_ID = "craft_id";
		private const string KEY_PLAYED_COUNT = "played_count";
		private const string KEY_CLEARED_COUNT = "cleared_count";
		private const string KEY_MYLIST_COUNT = "mylist_count";
		private const string KEY_THUMBSUP_COUNT = "thumbsup_count";
		private const string KEY_STAR_AGGREGATED = "star_aggregated";
		private const string KEY_THUMBNAIL = "thumbnail";
		private const string KEY_RELEASE_STATE = "release_state";
		private const string KEY_CLEAR_FLAG = "clear_flag";

		public int CraftID { get; set; }
		public int PlayedCount { get; set; }
		public int ClearedCount { get; set; }
		public int MylistCount { get; set; }
		public int ThumbsupCount { get; set; }
		public float StarAggregated { get; set; }
		public ThumbnailData Thumbnail { get; set; }
		public int ReleaseState { get; set; }
		public bool ClearFlag { get; set; }

		public CraftMylistData()
		{
		}

		public void ToJSON(Dictionary<string, object> _json)
		{
			// Dictionary.Add throws on a duplicate key, so the dictionary passed in must not
			// already hold these keys.
			_json.Add(KEY_CRAFT_ID, CraftID);
			_json.Add(KEY_PLAYED_COUNT, PlayedCount);
			_json.Add(KEY_CLEARED_COUNT, ClearedCount);
			_json.Add(KEY_MYLIST_COUNT, MylistCount);
			_json.Add(KEY_THUMBSUP_COUNT, ThumbsupCount);
			_json.Add(KEY_STAR_AGGREGATED, StarAggregated);
			// A missing thumbnail is written as null.
			_json.Add(KEY_THUMBNAIL, (Thumbnail != null) ? Thumbnail.Save() : null);
			_json.Add(KEY_RELEASE_STATE, ReleaseState);
			_json.Add(KEY_CLEAR_FLAG, ClearFlag);
		}

		public bool ParseFromJSON(Dictionary<string, object> _json)
		{
			// Integers arrive boxed as long and must be unboxed as long before narrowing to int; a
			// missing key throws KeyNotFoundException.
			CraftID = (int)(long)_json[KEY_CRAFT_ID];
			PlayedCount = (int)(long)_json[KEY_PLAYED_COUNT];
			ClearedCount = (int)(long)_json[KEY_CLEARED_COUNT];
			MylistCount = (int)(long)_json[KEY_MYLIST_COUNT];
			ThumbsupCount = (int)(long)_json[KEY_THUMBSUP_COUNT];
			// 小数点のない数値は long で読まれるので変換する
			StarAggregated = Convert.ToSingle(_json[KEY_STAR_AGGREGATED]);
			Thumbnail = ThumbnailData.Load(_json[KEY_THUMBNAIL] as Dictionary<string, object>);
			ReleaseState = (int)(long)_json[KEY_RELEASE_STATE];
			ClearFlag = (bool)_json[KEY_CLEAR_FLAG];
			// Returns true whenever it finishes; bad input ends in an exception instead of false.
			return true;
		}

		public static List<Dictionary<string, object>> ToJsonArray(List<CraftMylistData> _src)
		{
			var resultArray = new List<Dictionary<string, object>>();
			foreach (var data in _src)
			{
				var element = new Dictionary<string, object>();
				data.ToJSON(element);
				resultArray.Add(element);
			}
			return resultArray;
		}

		public static List<CraftMylistData> ParseFromJsonArray(List<object> _jsonArray)
		{
			var resultArray = new List<CraftMylistData>();
			// Each element is cast to a dictionary, so an element of any other type throws
			// InvalidCastException.
			foreach (Dictionary<string, object> json in _jsonArray)
			{
				var data = new CraftMylistData();
				data.ParseFromJSON(json);
				resultArray.Add(data);
			}
			return resultArray;
		}
	}
}
