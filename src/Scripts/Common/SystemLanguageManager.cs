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
		yield return null;
	}

	private static void Load()
	{
		TextAsset _asset = Resources.Load<TextAsset>(TEXT_PATH);
		s_Texts = Json.Deserialize(_asset.text) as Dictionary<string, object>;
	}

	public static string GetText( TextIndex _index )
	{
		if( s_Texts == null ){
			Load();
		}
		object _entry;
		if( !s_Texts.TryGetValue(_index.ToString(), out _entry) ){
			return _index.ToString();
		}
		Dictionary<string, object> _langs = (Dictionary<string, object>)_entry;
		return (string)_langs[GetDeviceLanguage() == "ja_JP" ? "ja" : "en"];
	}

	public static string GetText( int _index )
	{
		return GetText((TextIndex)_index);
	}

	/// <summary>
	/// 端末の言語("ja_JP"、それ以外は"en_US")
	/// </summary>
	public static string GetDeviceLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Japanese ? "ja_JP" : "en_US";
	}
}
