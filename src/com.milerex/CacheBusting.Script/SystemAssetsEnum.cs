using System;
using UnityEngine;

/// <summary>
/// システム用アセットのEnum
///
/// </summary>
public static class SystemAssetsEnum
{
	/// <summary>
	/// Sprite
	///
	/// </summary>
	public enum Sprite
	{
		///ブロック
		Block = 0,
		///ブロック 下段
		Block_bottom = 1,
		///ブロック ライン
		Block_line = 2,
		///丸
		Circle = 3,
		///コラボボタンのフレーム画像
		Collabo_frame = 4,
		///TitleLogo
		Title_LOGO = 5,
		///ポップアップウィンドウの背景画像
		Popup_frame = 6,
		///Q64_64
		Q64_64 = 7,
		///否定的レビューの素材
		Q_Official_Review_nega = 8,
		///肯定的レビューの素材
		Q_Official_Review_posi = 9,
		///StageClear_1
		StageClear_1 = 10,
		///StageClear_2
		StageClear_2 = 11,
		///StageClear_3
		StageClear_3 = 12,
		System = 13,
		///コラボボタンのアトラス
		Collabo_frame_atlas = 14,
		Game = 15,
		///ヒントアニメーションのアトラス1
		Hint_Anime_1 = 16,
		///ヒントアニメーションのアトラス2
		Hint_Anime_2 = 17,
		///ヒントアニメーションのアトラス3
		Hint_Anime_3 = 18,
		///ヒントアニメーションのアトラス4
		Hint_Anime_4 = 19,
		///クラフトのステージ選択画像のアトラス
		Craft_StageSelect = 20,
		///クラフト共通画像のアトラス
		Craft_System = 21,
	}

	/// <summary>
	/// UI
	///
	/// </summary>
	public enum UI
	{
		Sphere = 0,
		SphereCheck = 1,
		///资源包读取失败时的对话框UI
		AssetBundle_Failed = 2,
		///进度条UI
		Progress = 3,
		///コラボボタン付きポップアップウィンドウ
		CollaboPopupWindow = 4,
		///終了確認ポップアップ
		EndPopup = 5,
		///新しいシリアル入手ダイアログ
		GetNewSerialDialog = 6,
		///ImagePopup
		ImagePopup = 7,
		///三国志の情報表示ページ
		ThreeKingdoms = 8,
		///列表元素
		ThreeKingdomsSerialListItem = 9,
		TripleJoker = 10,
		///列表元素
		TripleJokerSerialListItem = 11,
		Tyarisou = 12,
		Yaraideka = 13,
		///列表元素
		YaraidekaSerialListItem = 14,
		Block = 15,
		///共通のダイアログ
		CommonDialog = 16,
		///通信中インジケータ
		Indicator = 17,
		///通信中ミニインジケータ
		IndicatorSmall = 18,
		NumberRoot = 19,
		///ボタン_テキスト
		TextButton = 20,
		///大きいテキストボタン
		TextButtonBig = 21,
		///Connection_Failed
		Connection_Failed = 22,
		///シリアル入力時の結果ダイアログ
		InputUnlockKeyResultDialog = 23,
		///クリア数字オブジェクト
		ClearCountNumberObject = 24,
		///アイテム説明文テキストオブジェクト
		ItemExplainTextObject = 25,
		///メニューステージ数字オブジェクト
		MenuNumberObject = 26,
		///自身問題の記録ステージ数テキスト
		MyRecordText = 27,
		///Qテキスト
		QText = 28,
		///解いた問題数の数字オブジェクト
		SolvedNumberObject = 29,
		///リストのアイテム
		ListItem = 30,
		///SavedataMigrationDialog
		SavedataMigrationDialog = 31,
		///TransferCodeDialog
		TransferCodeDialog = 32,
		///TransferSendSupportDialog
		TransferSendSupportDialog = 33,
		///UpdateAnnounceDialog
		UpdateAnnounceDialog = 34,
		///SoundManager for server
		SoundManager_server = 35,
		///EX解放ウィンドウ
		ExUnlockWindow = 36,
		///類型１のメニュー
		MenuTypeA = 37,
		///類型２のメニュー
		MenuTypeB = 38,
		///類型３のメニュー
		MenuTypeC = 39,
		///類型４のメニュー
		MenuTypeD = 40,
		///ShopInfoWindow
		ShopInfoWindow = 41,
		///TransferCautionDialog
		TransferCautionDialog = 42,
		///TransferCheckDialog
		TransferCheckDialog = 43,
		///TransferEnterIdDialog
		TransferEnterIdDialog = 44,
		///TransferPublishResultDialog
		TransferPublishResultDialog = 45,
		FacebookConnect = 46,
		///ステージ選択の最初のグループ
		StageSelect_FirstGroup = 47,
		///NextGroup
		StageSelect_NextGroup = 48,
		///ステージ選択のキャンバス
		StageSelect_Canvas = 49,
		///問題数選択ページ
		QuestionSelect_Canvas = 50,
		QuestionSelect_ItemManager = 51,
		///選択可能問題数UI
		QuestionSelect_UnlockItem = 52,
		///選択不可問題数UI
		QuestionSelect_LockItem = 53,
		///クリア済み一覧
		QuestionSelect_ListItem_Clear = 54,
		///未クリア一覧
		QuestionSelect_ListItem_NotClear = 55,
		///チュートリアルやり残し画面のマスク用
		QuestionSelect_ListItem_TutorialMask = 56,
		///共通ダイアログキャンバス
		CommonDialogCanvas = 57,
		///ヒント表示ダイアログキャンバス
		HintDialogCanvas = 58,
	}
}
