/*
 * Builds AssetInformation records for system sprites and UI prefabs stored in Resources. An enum
 * value indexes a name table, and CreateInfo fills a new record as a local asset with that type
 * and name. Sprites listed in SPRITE_ATLASES are created with the array-assets argument set to
 * true. Every call returns a new record, and nothing caches it.
 */
using UnityEngine;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;

/// <summary>
/// システム用アセット(SystemAssetsEnum)のAsset情報
///
/// アプリに組み込み(Resources)、同期で読み込む。
/// パスは「種別/アセット名」(AssetUtil.ConvertRelativePath)
/// </summary>
public static class SystemAssets
{
	/// <summary>
	/// Spriteのアセット名(SystemAssetsEnum.Spriteの順)
	/// </summary>
	private static readonly string[] SPRITE_NAMES =
	{
		"ui_000002_block",	// Block
		"ui_000003_block_bottom",	// Block_bottom
		"ui_000004_block_line",	// Block_line
		"ui_000005_circle",	// Circle
		"ui_000006_collabo_frame",	// Collabo_frame
		"ui_000007_title_logo",	// Title_LOGO
		"ui_000008_popup_frame",	// Popup_frame
		"ui_000009_q64_64",	// Q64_64
		"ui_000010_q_official_review_nega",	// Q_Official_Review_nega
		"ui_000011_q_official_review_posi",	// Q_Official_Review_posi
		"ui_000012_stageclear_1",	// StageClear_1
		"ui_000013_stageclear_2",	// StageClear_2
		"ui_000014_stageclear_3",	// StageClear_3
		"ui_000015_system",	// System
		"ui_000016_collabo_frame_atlas",	// Collabo_frame_atlas
		"ui_000017_game",	// Game
		"ui_000018_hint_anime_1",	// Hint_Anime_1
		"ui_000019_hint_anime_2",	// Hint_Anime_2
		"ui_000020_hint_anime_3",	// Hint_Anime_3
		"ui_000021_hint_anime_4",	// Hint_Anime_4
		"ui_000022_craft_stageselect",	// Craft_StageSelect
		"ui_000023_craft_system",	// Craft_System
	};

	/// <summary>
	/// UIのアセット名(SystemAssetsEnum.UIの順)
	/// </summary>
	private static readonly string[] UI_NAMES =
	{
		"ui_000001_Sphere",	// Sphere
		"ui_000002_SphereCheck",	// SphereCheck
		"ui_000003_AssetBundle_Failed",	// AssetBundle_Failed
		"ui_000004_Progress",	// Progress
		"ui_000005_CollaboPopupWindow",	// CollaboPopupWindow
		"ui_000006_EndPopup",	// EndPopup
		"ui_000007_GetNewSerialDialog",	// GetNewSerialDialog
		"ui_000008_ImagePopup",	// ImagePopup
		"ui_000009_ThreeKingdoms",	// ThreeKingdoms
		"ui_000010_ThreeKingdomsSerialListItem",	// ThreeKingdomsSerialListItem
		"ui_000011_TripleJoker",	// TripleJoker
		"ui_000012_TripleJokerSerialListItem",	// TripleJokerSerialListItem
		"ui_000013_Tyarisou",	// Tyarisou
		"ui_000014_Yaraideka",	// Yaraideka
		"ui_000015_YaraidekaSerialListItem",	// YaraidekaSerialListItem
		"ui_000016_Block",	// Block
		"ui_000017_CommonDialog",	// CommonDialog
		"ui_000018_Indicator",	// Indicator
		"ui_000019_IndicatorSmall",	// IndicatorSmall
		"ui_000020_NumberRoot",	// NumberRoot
		"ui_000021_TextButton",	// TextButton
		"ui_000022_TextButtonBig",	// TextButtonBig
		"ui_000023_Connection_Failed",	// Connection_Failed
		"ui_000024_InputUnlockKeyResultDialog",	// InputUnlockKeyResultDialog
		"ui_000025_ClearCountNumberObject",	// ClearCountNumberObject
		"ui_000026_ItemExplainTextObject",	// ItemExplainTextObject
		"ui_000027_MenuNumberObject",	// MenuNumberObject
		"ui_000028_MyRecordText",	// MyRecordText
		"ui_000029_QText",	// QText
		"ui_000030_SolvedNumberObject",	// SolvedNumberObject
		"ui_000031_ListItem",	// ListItem
		"ui_000032_SavedataMigrationDialog",	// SavedataMigrationDialog
		"ui_000033_TransferCodeDialog",	// TransferCodeDialog
		"ui_000034_TransferSendSupportDialog",	// TransferSendSupportDialog
		"ui_000035_UpdateAnnounceDialog",	// UpdateAnnounceDialog
		"ui_000037_SoundManager_server",	// SoundManager_server
		"ui_000038_ExUnlockWindow",	// ExUnlockWindow
		"ui_000039_MenuTypeA",	// MenuTypeA
		"ui_000040_MenuTypeB",	// MenuTypeB
		"ui_000041_MenuTypeC",	// MenuTypeC
		"ui_000042_MenuTypeD",	// MenuTypeD
		"ui_000043_ShopInfoWindow",	// ShopInfoWindow
		"ui_000044_TransferCautionDialog",	// TransferCautionDialog
		"ui_000045_TransferCheckDialog",	// TransferCheckDialog
		"ui_000046_TransferEnterIdDialog",	// TransferEnterIdDialog
		"ui_000047_TransferPublishResultDialog",	// TransferPublishResultDialog
		"ui_000048_FacebookConnect",	// FacebookConnect
		"ui_000049_StageSelect_FirstGroup",	// StageSelect_FirstGroup
		"ui_000050_StageSelect_NextGroup",	// StageSelect_NextGroup
		"ui_000051_StageSelect_Canvas",	// StageSelect_Canvas
		"ui_000052_QuestionSelect_Canvas",	// QuestionSelect_Canvas
		"ui_000053_QuestionSelect_ItemManager",	// QuestionSelect_ItemManager
		"ui_000054_QuestionSelect_UnlockItem",	// QuestionSelect_UnlockItem
		"ui_000055_QuestionSelect_LockItem",	// QuestionSelect_LockItem
		"ui_000056_QuestionListItem_Clear",	// QuestionSelect_ListItem_Clear
		"ui_000057_QuestionListItem_NotClear",	// QuestionSelect_ListItem_NotClear
		"ui_000058_QuestionListItem_TutorialMask",	// QuestionSelect_ListItem_TutorialMask
		"ui_000059_CommonDialogCanvas",	// CommonDialogCanvas
		"ui_000060_HintDialogCanvas",	// HintDialogCanvas
	};

	/// <summary>
	/// 複数のスプライトを持つアトラス(AllAssetsで全部を返す)
	/// </summary>
	private static readonly SystemAssetsEnum.Sprite[] SPRITE_ATLASES =
	{
		SystemAssetsEnum.Sprite.System,
		SystemAssetsEnum.Sprite.Collabo_frame_atlas,
		SystemAssetsEnum.Sprite.Game,
		SystemAssetsEnum.Sprite.Craft_StageSelect,
		SystemAssetsEnum.Sprite.Craft_System,
	};

	/// <summary>
	/// SpriteのAsset情報を返す
	/// </summary>
	public static AssetInformation GetSpriteInfo( SystemAssetsEnum.Sprite _id )
	{
		// IndexOf returns -1 when the sprite is not in the list; for example, System gives true.
		bool _isAtlas = System.Array.IndexOf( SPRITE_ATLASES, _id ) >= 0;
		// The enum value is used directly as the index, so SPRITE_NAMES must follow the enum's
		// declaration order: the first member maps to the first name. A value past the last name
		// throws IndexOutOfRangeException.
		return CreateInfo( AssetType.Sprite, SPRITE_NAMES[ (int)_id ], _isAtlas );
	}

	/// <summary>
	/// UIのAsset情報を返す
	/// </summary>
	public static AssetInformation GetUIInfo( SystemAssetsEnum.UI _id )
	{
		// UI prefabs are never loaded as arrays. Inserting a name into UI_NAMES without a matching
		// enum member shifts every later member onto the wrong asset.
		return CreateInfo( AssetType.UI, UI_NAMES[ (int)_id ], false );
	}

	/// <summary>
	/// Shared by both getters: each call creates a separate record, and the caller owns it.
	/// </summary>
	private static AssetInformation CreateInfo( AssetType _type, string _name, bool _asArrayAssets )
	{
		AssetInformation _info = ScriptableObject.CreateInstance<AssetInformation>();
		// Only the type, name and array flag vary; all other arguments are the same for every
		// system asset.
		_info.SetValue( FileType.Asset, AssetLocation.Local, _type, string.Empty, _name, 0, string.Empty, _asArrayAssets, false );
		// Runs after SetValue so that it sees the type and name just set.
		AssetUtil.ConvertRelativePath( _info );
		return _info;
	}
}
