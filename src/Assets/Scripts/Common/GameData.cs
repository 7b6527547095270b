/*
 * Holds the game's progress as static state and saves it to PlayerPrefs as comma-separated
 * strings. This covers per-page question flags, best clear counts, watched hints and the SNS share
 * count. Load rebuilds it all from PlayerPrefs. When the stage composition is present, Load also
 * adds pages up to its stage count. Save writes the flags and review counter, and Flush commits
 * PlayerPrefs. Clearing through FlagOn with a page index can open the next tutorial question, the
 * page's second half or the following pages. EnsurePage grows s_Flags, ForceLockPage and
 * StageSummary together so that page and question indexes stay in range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using jp.co.lanvivia.physics.data;

/// <summary>
/// ゲームの進行データ(端末に保存するもの)と、プレイ中の状態
/// 
/// 解放フラグはページ(ステージ)ごとに20問。1問ごとに「開放」「クリア」を持つ。ページの番号は stageUID - 1
/// 問題の通し番号は questionUID - 1
/// </summary>
public static class GameData
{
	// ---------------------- << 定数定義 >> --------------------------- //
	public const int QUESTION_NUM				= 20;	// 1ページの問題数
	/// <summary>
	/// Opening a page sets indexes 0–9 to open. Indexes 10–19 need the page's clear condition.
	/// </summary>
	public const int HALF_QUESTION_NUM			= 10;	// 前半の問題数(後半は条件で開放)
	public const int SNS_UNLOCK_KEY_MAX			= 5;	// SPECIAL1開放に必要な招待数
	public const int SNS_SHARE_UNLOCK_COUNT		= 5;	// SNS_5Postsに必要な投稿数
	public const int DEBUG_QUESTION_OPEN_NUM	= 0;	// 開発用:最初から開放する問題数

	// セーブデータ引き継ぎ用のPlayerPrefsキー
	public const string TransferStart			= "SaveTransferStartKey";
	public const string TransferCode_KEY		= "SaveTransferCodeKey";

	private const string KEY_FLAG				= "QuestFlag";
	private const string KEY_CLEAR_COUNT		= "QuestClearCount";
	private const string KEY_HINT_WATCH			= "HintWatch";
	private const string KEY_FORCE_LOCK			= "ForceLockPage";
	private const string KEY_SNS_SHARE			= "SNSShareCount";
	private const string KEY_MUTE				= "SoundMute";
	private const string KEY_REVIEW_END			= "ReviewEnd";
	private const string KEY_REVIEW_CHECK		= "ReviewCheckCount";
	private const string KEY_USER_ID			= "UserID";
	private const string KEY_UNLOCK_KEY			= "UnlockKey";

	/// <summary>
	/// The flag values are saved as single digits, one character per question.
	/// </summary>
	private const int FLAG_LOCK		= 0;
	private const int FLAG_OPEN		= 1;
	private const int FLAG_CLEAR	= 2;

	/// <summary>
	/// 特殊な解放条件のページ(ページ名の空白を除いたもの)
	/// </summary>
	public enum QuestionKind
	{
		SPECIAL1,	// 招待で解放
		SECRET1,	// 他アプリのインストールで解放
		SECRET2,
	}

	// ---------------------- << 変数定義 >> --------------------------- //
	private static List<int[]>				s_Flags = new List<int[]>();
	/// <summary>
	/// Maps a question's consecutive number to its fewest recorded lines. A missing key reads as 0.
	/// </summary>
	private static Dictionary<int, int>		s_ClearCount = new Dictionary<int, int>();
	private static HashSet<int>				s_HintWatch = new HashSet<int>();
	private static int						s_SNSShareCount;

	// プレイ中の状態
	public static int PlayStageIndex { get; set; }
	public static int PlayMenuItemIdx { get; set; }
	public static bool IsTutorial { get; set; }
	public static bool TutorialClear { get; set; }
	public static bool IsScrollLock { get; set; }
	public static bool IsViewModeOn { get; set; }
	public static bool EventUpdateFlag { get; set; }
	public static bool GameInitialize { get; set; }
	public static bool IsSubmitedKey { get; set; }
	public static int NewQuestionAppear { get; set; }		// 0:なし 1:ページ内に新しい問題 2:新しいページ
	/// <summary>
	/// -1 means no page is pending.
	/// </summary>
	public static int NewAppearPage { get; set; } = -1;
	public static List<int> NewAppearPageList = new List<int>();
	public static Vector3 AnimationStartPos { get; set; }
	public static Vector3 AnimationClosePos { get; set; }
	public static CacheListScript GameAssetCacheList = new CacheListScript();
	/// <summary>
	/// EnsurePage enlarges this when pages are added or question UIDs go past pages*20.
	/// </summary>
	public static int[] StageSummary = new int[QUESTION_NUM];		// 問題ごとのクリア人数(通し番号)
	public static List<string> FBFriendList = new List<string>();
	public static string StageCompositionPath = string.Empty;

	// サーバーから受け取る状態
	public static bool IsReviewMode { get; set; }		// ストア審査用の版
	public static bool IsUpdateAnnouce { get; set; }	// 強制アップデート
	public static int IsReviewEnd { get; set; }			// レビュー済み(1)
	public static int ReviewCheckCount { get; set; }
	public static string UserID { get; set; }
	public static string UnlockKey { get; set; }

	/// <summary>
	/// 引き継いだデータで、購入が必要なページ(購入し直すまでロック)
	/// </summary>
	public static bool[] ForceLockPage = new bool[0];

	public static StageComposition Composition
	{
		get { return StageCompositionManager.Instance.compositionData; }
	}

	public static StageComposition.Data CurrentStage
	{
		get { return Composition.stageList[PlayStageIndex]; }
	}

	/// <summary>
	/// プレイ中の問題の通し番号
	/// </summary>
	public static int QuestionConsecutiveNumbers
	{
		// questionUID is 1-based, so UID 21 gives 20.
		get { return (int)CurrentStage.stage.questions[PlayMenuItemIdx].questionUID - 1; }
	}

	/// <summary>
	/// 保存しているページ数
	/// </summary>
	public static int ClearFlagCount
	{
		get { return s_Flags.Count; }
	}

	// ---------------------- << フラグ >> --------------------------- //
	/// <summary>
	/// 問題を開放する
	/// </summary>
	public static void FlagOn( int _stage, int _question )
	{
		// Page -1 and no flush: this only opens the question. It starts no unlock chain and saves
		// nothing.
		FlagOn(_stage, _question, -1, false, false);
	}

	/// <summary>
	/// 問題を開放(_isClear:クリア)にする。
	/// _pageにプレイ中のページを渡すと、クリアによる次の問題・ページの開放を行う
	/// </summary>
	public static void FlagOn( int _stage, int _question, int _page, bool _isClear, bool _flush )
	{
		// The page is created on demand, but _question must be in 0–19 or the array access throws.
		EnsurePage(_stage);
		int[] _flags = s_Flags[_stage];
		if( _isClear ){
			// A clear always wins. A plain open changes only a locked question, so a cleared
			// question is never downgraded.
			_flags[_question] = FLAG_CLEAR;
		} else if( _flags[_question] == FLAG_LOCK ){
			_flags[_question] = FLAG_OPEN;
		}

		// The unlock chain runs only for a clear with a valid index into stageList.
		if( _isClear && _page >= 0 && Composition != null && _page < Composition.stageList.Count ){
			UnlockByClear(_stage, _question, Composition.stageList[_page]);
		}

		// Save only writes the values. Flush commits them to storage.
		if( _flush ){
			Save();
			Flush();
		}
	}

	/// <summary>
	/// 開放(_isClear:クリア)されているか。
	/// _ignoreForceLockがfalseなら、購入し直しが必要なページは閉じているものとする
	/// </summary>
	public static bool CheckFlag( int _stage, int _question, bool _isClear = false, bool _ignoreForceLock = false )
	{
		if( _stage < 0 || _stage >= s_Flags.Count || _question < 0 || _question >= QUESTION_NUM ){ return false; }
		// The force lock hides only the open state. Clear checks, and calls with _ignoreForceLock,
		// see the stored flag.
		if( !_ignoreForceLock && !_isClear && _stage < ForceLockPage.Length && ForceLockPage[_stage] ){ return false; }
		int _flag = s_Flags[_stage][_question];
		return _isClear ? _flag == FLAG_CLEAR : _flag != FLAG_LOCK;
	}

	/// <summary>
	/// ページのクリア済み問題数
	/// </summary>
	public static int GetClearQuestionNum( int _stage )
	{
		if( _stage < 0 || _stage >= s_Flags.Count ){ return 0; }
		// Counts questions with flag 2 across all 20 slots.
		return s_Flags[_stage].Count(_f => _f == FLAG_CLEAR);
	}

	/// <summary>
	/// 保存データに沿ってページの開放条件を調べ直す(_index:ステージリストの番号)
	/// </summary>
	public static void CheckMenuUnlock( int _index )
	{
		if( Composition == null || _index < 0 || _index >= Composition.stageList.Count ){ return; }
		StageComposition.Data _sd = Composition.stageList[_index];
		int _stage = _sd.stage.stageUID - 1;
		UnlockStageCondition _cond = _sd.unlockCondition;

		// The SNS condition is checked before the open check below, so a page can be opened here
		// and then evaluated in the same call.
		if( IsSNSUnlockReady(_stage, _cond) ){
			OpenPage(_stage);
		}
		// The clear-count rules apply only to a page whose first question is open (ignoring the
		// force lock) and that has a condition.
		if( !CheckFlag(_stage, 0, false, true) || _cond == null ){ return; }

		int _clearNum = GetClearQuestionNum(_stage);
		// For example, with nextOpenQCount 8 and 8 cleared, questions 10–19 open. Unlike
		// UnlockByClear, this path does not set NewQuestionAppear.
		if( _clearNum >= _cond.nextOpenQCount ){
			OpenRange(_stage, HALF_QUESTION_NUM, QUESTION_NUM);
		}
		// A nextOpenStageCount of 0 turns off opening the following pages.
		if( _cond.nextOpenStageCount > 0 && _clearNum >= _cond.nextOpenStageCount ){
			foreach( StageInformation _next in _cond.nextStages ){
				OpenPage(_next.stageUID - 1);
			}
		}
	}

	/// <summary>
	/// ページ名(空白を除く)で、そのページが開放されているか
	/// </summary>
	public static bool CheckUnlockQuestion( string _stageName )
	{
		StageComposition.Data _sd = FindStage(_stageName);
		// A page counts as unlocked when its first question is open, with the force lock applied.
		return _sd != null && CheckFlag(_sd.stage.stageUID - 1, 0, false, false);
	}

	public static bool CheckUnlockQuestion( QuestionKind _kind )
	{
		// The enum name is matched against the displayed name with spaces removed, so "SECRET 1"
		// matches SECRET1.
		return CheckUnlockQuestion(_kind.ToString());
	}

	/// <summary>
	/// 特殊なページを開放する
	/// </summary>
	public static void UnlockQuestion( QuestionKind _kind )
	{
		StageComposition.Data _sd = FindStage(_kind.ToString());
		// Returns early when the page is already open, so NewAppearPage is not overwritten. This
		// method does not save.
		if( _sd == null || CheckUnlockQuestion(_kind) ){ return; }
		int _stage = _sd.stage.stageUID - 1;
		OpenPage(_stage);
		NewAppearPage = _stage;
		NewQuestionAppear = 2;
	}

	/// <summary>
	/// SNSに投稿した回数を数え、条件を満たしたページを開放する
	/// </summary>
	public static void SNSShareUnlockCheck()
	{
		// The count is stored at once. The flags are written by Save below, but neither is flushed
		// here.
		s_SNSShareCount++;
		PlayerPrefs.SetInt(KEY_SNS_SHARE, s_SNSShareCount);
		if( Composition == null ){ return; }
		foreach( StageComposition.Data _sd in Composition.stageList ){
			int _stage = _sd.stage.stageUID - 1;
			if( IsSNSUnlockReady(_stage, _sd.unlockCondition) ){
				OpenPage(_stage);
				// IsSNSUnlockReady requires the page to be closed, so each page is added only in
				// the call that opens it.
				NewAppearPageList.Add(_stage);
				NewQuestionAppear = 2;
			}
		}
		Save();
	}

	// ---------------------- << ヒント・レビュー >> --------------------------- //
	public static bool CheckHintWatchFlag( int _questionIndex )
	{
		return s_HintWatch.Contains(_questionIndex);
	}

	public static void HintWatch( int _questionIndex )
	{
		s_HintWatch.Add(_questionIndex);
		// The set drops duplicates. The whole set is rewritten as a comma-separated list and
		// flushed on every call.
		PlayerPrefs.SetString(KEY_HINT_WATCH, string.Join(",", s_HintWatch));
		Flush();
	}

	public static void ReviewEnd()
	{
		IsReviewEnd = 1;
		SaveOptionData();
	}

	// ---------------------- << クリア回数 >> --------------------------- //
	/// <summary>
	/// 問題(通し番号)をクリアした時の線の本数(一番少ないもの)
	/// </summary>
	public static int GetClearCnt( int _questionIndex )
	{
		int _count;
		return s_ClearCount.TryGetValue(_questionIndex, out _count) ? _count : 0;
	}

	public static void SaveClearCnt( int _questionIndex, int _drawCount )
	{
		int _now = GetClearCnt(_questionIndex);
		// Zero means no record. Otherwise the smaller count wins: with 5 stored, 3 replaces it and
		// 7 is ignored. The flush below runs in every case.
		if( _now <= 0 || _drawCount < _now ){
			SaveClearCntNotFlush(_questionIndex, _drawCount);
		}
		SaveClearCntFlush();
	}

	public static void SaveClearCntNotFlush( int _questionIndex, int _count )
	{
		s_ClearCount[_questionIndex] = _count;
	}

	public static void SaveClearCntFlush()
	{
		// Written as "index:count" pairs, for example "3:5,7:2".
		PlayerPrefs.SetString(KEY_CLEAR_COUNT, string.Join(",", s_ClearCount.Select(_p => _p.Key + ":" + _p.Value)));
		Flush();
	}

	// ---------------------- << 保存・読込 >> --------------------------- //
	public static void Save()
	{
		// Each page becomes a string of 20 digits, and pages are joined with commas, for example
		// "2210000000…,1111111111…".
		PlayerPrefs.SetString(KEY_FLAG, string.Join(",", s_Flags.Select(_f => string.Concat(_f))));
		PlayerPrefs.SetInt(KEY_REVIEW_CHECK, ReviewCheckCount);
	}

	public static void Flush()
	{
		PlayerPrefs.Save();
	}

	public static void Load()
	{
		s_Flags = new List<int[]>();
		foreach( string _page in Split(PlayerPrefs.GetString(KEY_FLAG, string.Empty)) ){
			// Short strings are padded with '0' (locked) and long ones are cut to 20. Each
			// character minus '0' gives the flag.
			s_Flags.Add(_page.PadRight(QUESTION_NUM, '0').Take(QUESTION_NUM).Select(_c => _c - '0').ToArray());
		}
		if( Composition != null ){
			// Adds pages up to the larger of allPlatformStageCount and the number of listed
			// stages.
			EnsurePage(Math.Max(Composition.allPlatformStageCount, Composition.stageList.Count) - 1);
		}

		s_ClearCount = new Dictionary<int, int>();
		foreach( string _item in Split(PlayerPrefs.GetString(KEY_CLEAR_COUNT, string.Empty)) ){
			string[] _kv = _item.Split(':');
			// int.Parse throws on an entry without a valid "index:count" form.
			s_ClearCount[int.Parse(_kv[0])] = int.Parse(_kv[1]);
		}

		s_HintWatch = new HashSet<int>(Split(PlayerPrefs.GetString(KEY_HINT_WATCH, string.Empty)).Select(int.Parse));
		// "1" reads as true. Anything else reads as false.
		ForceLockPage = Split(PlayerPrefs.GetString(KEY_FORCE_LOCK, string.Empty)).Select(_s => _s == "1").ToArray();
		// Runs again because ForceLockPage was just replaced by the saved array, which may be
		// shorter than the page count.
		EnsurePage(s_Flags.Count - 1);
		s_SNSShareCount = PlayerPrefs.GetInt(KEY_SNS_SHARE, 0);
		ReviewCheckCount = PlayerPrefs.GetInt(KEY_REVIEW_CHECK, 0);
		IsReviewEnd = PlayerPrefs.GetInt(KEY_REVIEW_END, 0);

		SoundManagerScript _sound = SingletonScript<SoundManagerScript>.Instance;
		if( _sound != null ){
			// Mute is restored only when the sound manager exists at load time.
			_sound.Mute = PlayerPrefs.GetInt(KEY_MUTE, 0) == 1;
		}
	}

	public static void LoadUserData()
	{
		UserID = PlayerPrefs.GetString(KEY_USER_ID, string.Empty);
		UnlockKey = PlayerPrefs.GetString(KEY_UNLOCK_KEY, string.Empty);
	}

	public static void SaveUserInfo()
	{
		PlayerPrefs.SetString(KEY_USER_ID, UserID ?? string.Empty);
		PlayerPrefs.SetString(KEY_UNLOCK_KEY, UnlockKey ?? string.Empty);
		Flush();
	}

	public static void SaveOptionData()
	{
		SoundManagerScript _sound = SingletonScript<SoundManagerScript>.Instance;
		if( _sound != null ){
			PlayerPrefs.SetInt(KEY_MUTE, _sound.Mute ? 1 : 0);
		}
		PlayerPrefs.SetInt(KEY_REVIEW_END, IsReviewEnd);
		Flush();
	}

	public static void SaveForceLockFlag()
	{
		// Written without a flush. A later Flush commits it.
		PlayerPrefs.SetString(KEY_FORCE_LOCK, string.Join(",", ForceLockPage.Select(_b => _b ? "1" : "0")));
	}

	/// <summary>
	/// 保存するページ数を増やす(アップデートでページが増えた時)
	/// </summary>
	public static void ExtensionSaveData( int _page )
	{
		// Adds _page empty pages. With 5 pages and _page 2, the index becomes 6, giving 7 pages.
		EnsurePage(s_Flags.Count + _page - 1);
	}

	// ---------------------- << その他 >> --------------------------- //
	public static string GetMD5Hash( string _key, byte[] _data )
	{
		// HMAC-MD5 keyed with the UTF-8 bytes of _key. The 16-byte result is written as 32
		// lowercase hex characters.
		using( HMACMD5 _hmac = new HMACMD5(Encoding.UTF8.GetBytes(_key)) ){
			return string.Concat(_hmac.ComputeHash(_data).Select(_b => _b.ToString("x2")));
		}
	}

	/// <summary>
	/// 端末に書き出すファイルの置き場所(末尾に/付き)
	/// </summary>
	public static string GetSaveExternalPath()
	{
		return Application.persistentDataPath + "/";
	}

	// ---------------------- << 内部関数 >> --------------------------- //
	private static IEnumerable<string> Split( string _value )
	{
		// Removing empty entries makes an empty or missing preference give no items.
		return _value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
	}

	private static void EnsurePage( int _stage )
	{
		// New pages start as all zeros, meaning every question is locked.
		while( s_Flags.Count <= _stage ){
			s_Flags.Add(new int[QUESTION_NUM]);
		}
		if( ForceLockPage.Length < s_Flags.Count ){
			Array.Resize(ref ForceLockPage, s_Flags.Count);
		}
		// 問題の通し番号はページの並びより大きいことがある(ステージ構成の問題の番号まで)
		int _length = Math.Max(s_Flags.Count * QUESTION_NUM, Composition == null ? 0 : Composition.stageList.SelectMany(_sd => _sd.stage.questions).Max(_q => (int)_q.questionUID));
		if( StageSummary.Length < _length ){
			Array.Resize(ref StageSummary, _length);
		}
	}

	private static StageComposition.Data FindStage( string _stageName )
	{
		if( Composition == null || _stageName == null ){ return null; }
		string _name = _stageName.Replace(" ", string.Empty);
		// Spaces are removed from both names before comparing, so spacing differences do not
		// matter.
		return Composition.stageList.FirstOrDefault(_sd => _sd.stage.displayedStageName.Replace(" ", string.Empty) == _name);
	}

	private static void OpenRange( int _stage, int _from, int _to )
	{
		EnsurePage(_stage);
		for( int i = _from; i < _to; i++ ){
			// Only locked questions become open. Cleared ones keep their flag.
			if( s_Flags[_stage][i] == FLAG_LOCK ){
				s_Flags[_stage][i] = FLAG_OPEN;
			}
		}
	}

	// SNS投稿数の条件(SNS_5Posts)を満たした、まだ開いていないページか
	private static bool IsSNSUnlockReady( int _stage, UnlockStageCondition _cond )
	{
		return _cond != null && _cond.extUnlockCondition != null
			&& _cond.extUnlockCondition.condition == ExtUnlockCondition.Condition.SNS_5Posts
			&& s_SNSShareCount >= SNS_SHARE_UNLOCK_COUNT && !CheckFlag(_stage, 0, false, true);
	}

	// ページを開放する(前半の問題が遊べるようになる)
	private static void OpenPage( int _stage )
	{
		OpenRange(_stage, 0, HALF_QUESTION_NUM);
	}

	// クリアによる開放: チュートリアルは1問ずつ、通常は条件の数だけクリアで後半と次のページ
	private static void UnlockByClear( int _stage, int _question, StageComposition.Data _sd )
	{
		TutorialInformation _tutorial = Composition.tutorial;
		// The tutorial path applies only while IsTutorial is set and the cleared page is the
		// tutorial's page. Otherwise the normal conditions below apply.
		if( _tutorial != null && _tutorial.stage != null && _tutorial.stage.stageUID - 1 == _stage && IsTutorial ){
			// Opens one question at a time. With count 3, clearing 0, 1 and 2 opens 1, 2 and 3,
			// and clearing question 3 ends the tutorial.
			if( _question < _tutorial.count ){
				OpenRange(_stage, _question + 1, _question + 2);
				return;
			}
			IsTutorial = false;
			TutorialClear = true;
			NewQuestionAppear = 2;	// 開いた問題を知らせる(タップでスクロールのロックを解いてステージ選択へ)
			OpenPage(_stage);
			foreach( StageInformation _next in _tutorial.unlockStages ){
				OpenPage(_next.stageUID - 1);
			}
			return;
		}

		UnlockStageCondition _cond = _sd.unlockCondition;
		if( _cond == null ){ return; }
		int _clearNum = GetClearQuestionNum(_stage);

		// The second half opens once: the check on question 10 stops it from repeating. It sets
		// the in-page notice.
		if( _clearNum >= _cond.nextOpenQCount && !CheckFlag(_stage, HALF_QUESTION_NUM, false, true) ){
			OpenRange(_stage, HALF_QUESTION_NUM, QUESTION_NUM);
			NewQuestionAppear = 1;
		}
		if( _cond.nextOpenStageCount > 0 && _clearNum >= _cond.nextOpenStageCount ){
			foreach( StageInformation _next in _cond.nextStages ){
				int _nextStage = _next.stageUID - 1;
				// Pages already open are skipped, so they are not listed twice.
				if( CheckFlag(_nextStage, 0, false, true) ){ continue; }
				OpenPage(_nextStage);
				NewAppearPageList.Add(_nextStage);
				// An in-page notice (1) set above takes priority over the new-page notice (2).
				if( NewQuestionAppear == 0 ){
					NewQuestionAppear = 2;
				}
			}
		}
	}
}
