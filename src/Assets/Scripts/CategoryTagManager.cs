using System;
using System.Linq;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// カテゴリータグ管理クラス
	/// </summary>
	public class CategoryTagManager
	{
	/// <summary>
	/// カテゴリータグリスト
	/// </summary>
	static private List<CategoryTagData> CategoryTagList;


	/// <summary>
	/// カテゴリータグマスターを初期化する
	/// </summary>
	/// <param name="_callback">コールバック</param>
	static public void Initialize(Action _callback)
	{
		CraftConnectManager.Instance.GetCategoryTag( (_list) => {
			
			CategoryTagList = _list;
			if ( _callback != null )	_callback();
		});
	}

		
	/// <summary>
	/// カテゴリタグIDに対応するカテゴリ名を取得する
	/// </summary>
	/// <returns>The category tag name.</returns>
	/// <param name="_tagID">カテゴリターグ</param>
	static public string GetCategoryTagName(int _tagID)
	{
		if ( CategoryTagList == null )	return String.Empty;

		var tag = CategoryTagList.FirstOrDefault(_tag => _tag.TagID == _tagID);
		if ( tag == null )	return String.Empty;

		return tag.TagName;
	}

	/// <summary>
	/// インデックスに対応するカテゴリタグIDを取得する
	/// </summary>
	/// <returns>The category tag ID.</returns>
	/// <param name="_index">インデックス</param>
	static public int GetCategoryTagID(int _index)
	{
		if ( CategoryTagList == null )	return -1;

		if ( _index < 0 || _index >= CategoryTagList.Count )	return -1;

		return CategoryTagList[_index].TagID;
	}

	/// <summary>
	/// カテゴリのリストを返す
	/// </summary>
	/// <returns>カテゴリのリスト</returns>
	static public CategoryTagData[] GetCategoryTagList()
	{
		if ( CategoryTagList == null )	return null;
		
		return CategoryTagList.ToArray();
	}
}


/// <summary>
/// カテゴリータグデータ
/// </summary>
public class CategoryTagData
	{
		/// <summary>
		/// タグ ID
		/// </summary>
		/// <value>タグ ID</value>
		public int TagID { get; set; }
		
		/// <summary>
		/// タグ名
		/// </summary>
		/// <value>タグ名</value>
		public string TagName { get; set; }
		
		/// <summary>
		/// 投稿画面での使用可否
		/// </summary>
		/// <value>投稿画面での使用可否</value>
		public bool UsableForCreate { get; set; }
		
		/// <summary>
		/// これを Dictionary に変換して target に展開する
		/// </summary>
		/// <param name="target">target</param>
		public void ToJSON(Dictionary<string,object> target)
		{
			target.Add("tag_id", TagID);
			target.Add("tag_name", TagName);
			target.Add("usable_for_create", UsableForCreate);
		}
		
		/// <summary>
		/// target から変換して値を設定する
		/// </summary>
		/// <param name="json">JSON 相当の Dictionary</param>
		/// <returns>true if object properly parsed</returns>
		public bool ParseFromJSON(Dictionary<string,object> json)
		{
			
			TagID = (int)(long)json["tag_id"];
			TagName = (string)json["tag_name"];
			UsableForCreate = (bool)json["usable_for_create"];
			
			return true;
		}
		
		/// <summary>
		/// List<CatagoryTagData> を List<Dictionary<string,object>> へ変更する
		/// </summary>
		/// <param name="src">変換元データ</param>
		public static List<Dictionary<string,object>> ToJsonArray(List<CategoryTagData> src)
		{
			List<Dictionary<string,object>> array = new List<Dictionary<string,object>>();
			
			foreach (CategoryTagData data in src)
			{
				Dictionary<string,object> json = new Dictionary<string,object>();
				
				data.ToJSON(json);
				
				array.Add(json);
			}
			
			return array;
		}
		
		
		/// <summary>
		/// List<Dictionary<string,object>> から List<CatagoryTagData> へ変更する
		/// </summary>
		/// <param name="jsonArray">変換元データ</param>
		public static List<CategoryTagData> ParseFromJsonArray(List<object> jsonArray)
		{
			List<CategoryTagData> results = new List<CategoryTagData>();
			
			foreach (Dictionary<string,object> json in jsonArray)
			{
				CategoryTagData data = new CategoryTagData();

				data.ParseFromJSON(json);
				
				results.Add(data);
			}
			
			return results;
		}
	}
}
