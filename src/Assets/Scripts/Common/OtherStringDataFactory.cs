/*
 * Loads a language text table from one resource path into a shared dictionary and looks keys up in
 * it, turning a null lookup into an empty string; GetText before Load searches an empty
 * dictionary.
 */
using System.Collections.Generic;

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
		s_Texts = SystemLanguageManager.LoadTextTable(TEXT_PATH);
	}

	public static string GetText( string _key )
	{
		return SystemLanguageManager.GetTableText(s_Texts, _key) ?? string.Empty;
	}
}
