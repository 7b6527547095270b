using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 画面の説明文(t1〜)を端末の言語で返す
/// 文言はResources/Text/OtherString(JSON: キー→{ja, en})にある
/// </summary>
public static class OtherStringDataFactory
{
	private const string TEXT_PATH = "Text/OtherString";

	private static Dictionary<string, object> s_Texts = new Dictionary<string, object>();

	public static void Load()
	{
		TextAsset _asset = Resources.Load<TextAsset>(TEXT_PATH);
		s_Texts = Json.Deserialize(_asset.text) as Dictionary<string, object>;
	}

	public static string GetText( string _key )
	{
		object _entry;
		if( !s_Texts.TryGetValue(_key, out _entry) ){
			return string.Empty;
		}
		Dictionary<string, object> _langs = (Dictionary<string, object>)_entry;
		return (string)_langs[SystemLanguageManager.GetDeviceLanguage() == "ja_JP" ? "ja" : "en"];
	}
}
