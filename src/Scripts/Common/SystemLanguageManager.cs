/*
 * Returns system texts in Japanese or English from a JSON table in Resources. The table is parsed
 * into s_Texts either by the InitData coroutine or by the first GetText call. Each lookup uses the
 * TextIndex member's name as the key. GetTableText and LoadTextTable are public, so other tables
 * of the same shape can use them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// システム文言(ダイアログ・エラーなど)を端末の言語で返す
/// 文言はResources/Text/SystemText(JSON: 名前→{ja, en})にある
/// </summary>
public static class SystemLanguageManager
{
	private const string TEXT_PATH = "Text/SystemText";

	/// <summary>
	/// 文言の番号
	/// </summary>
	public enum TextIndex
	{
		COMMON_NETWORK_ERR_MESSAGE,
		COMMON_NETWORK_ERR_MESSAGE_OK,
		ASSETBUNDLE_DELETE,
		ERROR_0,
		DIALOG_0,
		DIALOG_1,
		DIALOG_2,
		HintMovieNotSupportError,
		OPT_TOOLTIP,
		OPT_PUBLISH_RESULT,
		OPT_PUBLISH_RESULT_CAUTION1,
		OPT_PUBLISH_RESULT_CAUTION2,
		OPT_DATA_MIGRATION_OK,
		OPT_DATA_MIGRATION_NG_COMMAND,
		OPT_DATA_MIGRATION_NG_FAILD_SERVER,
		OPT_DATA_MIGRATION_NG_NEED_UPDATE,
		OPT_DATA_MIGRATION_NG_NOT_EXIST,
		OPT_DATA_MIGRATION_NG_NO_COUNT,
		OPT_DATA_MIGRATION_NG_OTHER,
		CommonDialogOkTitle,
		CommonDialogAccountError,
		CommonDialogServerError,
		CommonDialogNotInternetConnection,
		CommonDialogInformSaveDataFilecopy,
		CommonDialogInformTransferSend,
		CommonDialogInformUserId,
		CommonDialogReceiptNumberInvalid,
		CommonDialogTransferCode,
		CommonDialogTransferCodeDescribe,
		CommonDialogTransferCodeHint,
		CommonDialogTransferCodeNotification,
		/// <summary>
		/// The explicit 31 equals the position this member would get anyway, so the members after
		/// it continue from 32.
		/// </summary>
		CommonDialogTransferCodeInputGuide = 31,
		SavedataMigrationErrorInfoNeedUpdate,
		SavedataMigrationErrorInfoNotfound,
		SavedataMigrationTransferError,
		SavedataMigrationTransferSuccess,
		SavedataMigrationTransferTransmissionConfirmed,
		ErrorMessage_821,
		TEXT_COLLABO_129,
		TEXT_COLLABO_130,
		TEXT_COLLABO_131,
	}

	private static Dictionary<string, object> s_Texts;

	/// <summary>
	/// 文言データの読み込み
	/// </summary>
	public static IEnumerator InitData()
	{
		Load();
		// Loading is synchronous; the single yield only makes the caller's coroutine resume on the
		// next frame.
		yield return null;
	}

	private static void Load()
	{
		s_Texts = LoadTextTable(TEXT_PATH);
	}

	public static string GetText( TextIndex _index )
	{
		if( s_Texts == null ){
			Load();
		}
		// Renaming a member changes its key. A missing key falls back to the member's name, e.g.
		// an absent ERROR_0 shows "ERROR_0".
		return GetTableText(s_Texts, _index.ToString()) ?? _index.ToString();
	}

	public static string GetText( int _index )
	{
		// An int with no named member converts to its digits, so GetText(99) looks up the key "99"
		// and, if that key is absent, returns "99".
		return GetText((TextIndex)_index);
	}

	/// <summary>
	/// 文言表(Resources内のJSON: キー→{ja, en})を読み込む
	/// </summary>
	public static Dictionary<string, object> LoadTextTable( string _path )
	{
		TextAsset _asset = Resources.Load<TextAsset>(_path);
		// If the JSON's top level is not an object, the cast gives null and later lookups on that
		// table fail.
		return Json.Deserialize(_asset.text) as Dictionary<string, object>;
	}

	/// <summary>
	/// 文言表の_keyの文言を端末の言語で返す(_keyが無ければnull)
	/// </summary>
	public static string GetTableText( Dictionary<string, object> _table, string _key )
	{
		object _entry;
		if( !_table.TryGetValue(_key, out _entry) ){
			return null;
		}
		Dictionary<string, object> _langs = (Dictionary<string, object>)_entry;
		// Any device language other than Japanese selects "en". An entry that lacks the chosen
		// language throws KeyNotFoundException.
		return (string)_langs[GetDeviceLanguage() == "ja_JP" ? "ja" : "en"];
	}

	/// <summary>
	/// 端末の言語("ja_JP"、それ以外は"en_US")
	/// </summary>
	public static string GetDeviceLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Japanese ? "ja_JP" : "en_US";
	}
}
