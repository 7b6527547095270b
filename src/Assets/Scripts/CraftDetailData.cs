/*
 * Holds one craft's detail record as received from JSON and derives values from it. ParseFromJSON
 * fills fields from a deserialized dictionary, and ParseFromJsonArray applies it to each element
 * of a list to build a list of records. ToJsonArray goes the other way by calling ToJSON on each
 * record into a fresh dictionary. GetClearRate and GetCreatedAtDateTime compute from fields
 * already set, so they reflect whatever ParseFromJSON or direct assignment left in place.
 */
using System;
using System.Collections.Generic;
using jp.co.lanvivia.physics.craft;

/// <summary>
/// クラフト詳細データ
/// </summary>
public class CraftDetailData
{
	public int CraftID;												// クラフトID
	public string Title = string.Empty;								// クラフトタイトル
	public int CraftUserID;											// 制作者ユーザID
	public string CraftUserName = string.Empty;						// 制作者名
	public int CategoryTagID;										// カテゴリタグID
	public string Description = string.Empty;                       // 説明文
    public string CreatedAt = string.Empty;                  // 作成日時
    public string AppVersion = string.Empty;                       // アプリバージョン
    public ThumbnailData Thumbnail;									// サムネイル画像
	public float StarAggregated;										// ★使用率集計
	/// <summary>
	/// Indexed by star count minus one; filled by ParseFromJSON and stays null when the JSON has no
	/// star_count_list.
	/// </summary>
	public int[] StarCountList;										// ★件数のリスト
	public int PlayedCount;											// プレイ回数
	public int ClearedCount;											// クリア回数
	public int ThumbsupCount;										// サムズアップ回数
	public int MylistCount;											// マイリスト登録回数
	public bool ThumsupFlag;										// サムズアップフラグ
	public bool MylistFlag;											// マイリスト登録済みフラグ
	public bool ClearFlag;											// クリア済みフラグ
	public bool FavoriteFlag;										// お気に入り登録済みフラグ
	public float StarReviewed;										// レビュー★使用率
	public int ReleaseState;										// 状態管理用
	public bool FollowFlag;											// フォローフラグ

	/// <summary>
	/// JSONパーサ
	/// </summary>
	/// <param name="_json"></param>
	public void ParseFromJSON(Dictionary<string, object> _json)
	{
		// Each key is optional, and an absent key leaves the field at its current value. Numbers
		// must arrive boxed as long (or Double for the star fields) and flags as bool, or the
		// unboxing casts throw InvalidCastException.
		if (_json.ContainsKey("craft_id")) CraftID = (int)(long)_json["craft_id"];
		if (_json.ContainsKey("title")) Title = (string)_json["title"];
		if (_json.ContainsKey("craft_user_id")) CraftUserID = (int)(long)_json["craft_user_id"];
		if (_json.ContainsKey("craft_user_name")) CraftUserName = (string)_json["craft_user_name"];
		if (_json.ContainsKey("category_tag_id")) CategoryTagID = (int)(long)_json["category_tag_id"];
		if (_json.ContainsKey("description")) Description = (string)_json["description"];
		if (_json.ContainsKey("app_version")) AppVersion = (string)_json["app_version"];
		if (_json.ContainsKey("created_at")) CreatedAt = (string)_json["created_at"];
		// When both app_version and craft_app_version are present, this later assignment wins.
		if (_json.ContainsKey("craft_app_version")) AppVersion = (string)_json["craft_app_version"];
		if (_json.ContainsKey("star_aggregated")) StarAggregated = (float)(Double)_json["star_aggregated"];
		if (_json.ContainsKey("played_count")) PlayedCount = (int)(long)_json["played_count"];
		if (_json.ContainsKey("cleared_count")) ClearedCount = (int)(long)_json["cleared_count"];
		if (_json.ContainsKey("thumbsup_count")) ThumbsupCount = (int)(long)_json["thumbsup_count"];
		if (_json.ContainsKey("mylist_count")) MylistCount = (int)(long)_json["mylist_count"];
		if (_json.ContainsKey("thumbsup_flag")) ThumsupFlag = (bool)_json["thumbsup_flag"];
		if (_json.ContainsKey("mylist_flag")) MylistFlag = (bool)_json["mylist_flag"];
		if (_json.ContainsKey("clear_flag")) ClearFlag = (bool)_json["clear_flag"];
		if (_json.ContainsKey("favorite_flag")) FavoriteFlag = (bool)_json["favorite_flag"];
		if (_json.ContainsKey("star")) StarReviewed = (float)(Double)_json["star"];
		if (_json.ContainsKey("follow_flag")) FollowFlag = (bool)_json["follow_flag"];
		if (_json.ContainsKey("release_state")) ReleaseState = (int)(long)_json["release_state"];
		if (_json.ContainsKey("star_count_list"))
		{
			List<object> starCountJsonObjectList = (List<object>)_json["star_count_list"];
			// The array has one slot per list entry, so star_num must run from 1 to the entry
			// count. For five entries, an entry with star_num 3 and count 7 sets StarCountList[2]
			// to 7, while star_num 0 or 6 throws IndexOutOfRangeException. Entries lacking either
			// key leave their slot at 0.
			StarCountList = new int[starCountJsonObjectList.Count];
			starCountJsonObjectList.ForEach(delegate (object starCountJsonObject)
			{
				Dictionary<string, object> starCountJson = (Dictionary<string, object>)starCountJsonObject;
				if (starCountJson.ContainsKey("star_num") && starCountJson.ContainsKey("count"))
				{
					StarCountList[(int)(long)starCountJson["star_num"] - 1] = (int)(long)starCountJson["count"];
				}
			});
		}
	}

	/// <summary>
	/// JSONシリアライズ
	/// </summary>
	/// <param name="_json"></param>
	public void ToJSON(Dictionary<string, object> _json)
	{
	}

	/// <summary>
	/// List<>をJSONのList<Dictionary<string, object>>に変換して返す
	/// </summary>
	/// <param name="_src"></param>
	/// <returns></returns>
	public static List<Dictionary<string, object>> ToJsonArray(List<CraftDetailData> _src)
	{
		List<Dictionary<string, object>> outputJsonArray = new List<Dictionary<string, object>>();

		// Output order matches input order, with one dictionary per record.
		foreach (CraftDetailData _data in _src)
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
	/// <param name="_jsonArray"></param>
	/// <returns></returns>
	public static List<CraftDetailData> ParseFromJsonArray(List<object> _jsonArray)
	{
		List<CraftDetailData> outputData = new List<CraftDetailData>();

		// Every element must be a Dictionary<string, object>; any other element makes the foreach
		// cast throw.
		foreach (Dictionary<string, object> craftJson in _jsonArray)
		{
			var craftData = new CraftDetailData();
			craftData.ParseFromJSON(craftJson);
			outputData.Add(craftData);
		}

		return outputData;
	}

	/// <summary>
	/// クリア率を取得
	/// </summary>
	/// <returns></returns>
	public float GetClearRate()
	{
		// With no plays the rate is reported as 0 rather than dividing by zero, which in float
		// arithmetic would give NaN or infinity.
		if (PlayedCount == 0)
			return 0;

		// Casting to float before the multiply keeps the fraction: 1 clear in 3 plays gives
		// 33.333..., where integer division would give 33.
		return (float)ClearedCount * 100 / PlayedCount;
	}

	/// <summary>
	/// DateTime型にして日付を返す
	/// </summary>
	/// <returns></returns>
	public DateTime GetCreatedAtDateTime()
	{
		// Parses with the current culture's rules and throws FormatException when CreatedAt cannot
		// be read as a date.
		return DateTime.Parse(CreatedAt);
	}
}
