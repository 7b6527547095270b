/*
 * Keeps the game's configuration tables in one shared instance that is created on first use.
 * Loaders pass raw XML bytes or a finished WWW download to Init together with a Kind. Init
 * deserializes the data, replaces the matching table and, for some kinds, sorts it and records
 * counts. The other members are lookups over these tables, and many of them turn a stage label
 * into its numeric id through the stage master, so the stage master has to be loaded before
 * question text, composition search or EX unlock lookups give matches. GetNextStageComposition
 * walks the sorted composition as a ring and skips collaboration pages unless their event is
 * available.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using jp.co.lanvivia.physics.collabo;
using jp.co.lanvivia.physics.composition;

//============================================
//
//    データ取得用クラス
//
//============================================

// 設定ファイル一覧
public class StageData
{
	// static属性
	static private StageData ms_Instance;
	
	// 問題数
	private int m_StageMax;

	// ステージの総数
	private int m_StageMasterMax;

	// ステージマスター
	private StageMaster m_XmlStageMaster = new StageMaster();

	// サウンドマスター
	private SoundMaster m_XmlSoundMaster = new SoundMaster();

	// コンポジション
	private StageComposition m_XmlStageComposition = new StageComposition();

	// 解説文
	private QuestionText m_XmlQuestionText = new QuestionText();

	// チュートリアル設定
	private TutorialSetting m_XmlTutorialSetting = new TutorialSetting();

	// ショップ情報
	private ShopInfo m_XmlShopInfo = new ShopInfo();

	// EXUnlock
	private ExUnlock m_XmlExUnlock = new ExUnlock();

	// データの種類管理
	public enum Kind
	{
		STAGE_MASTER,		// ステージマスター
		SOUND_MASTER,		// サウンドマスター
		STAGE_COMPOSITION,	// ステージ配列
		QUESTION_TEXT,		// 解説文取得データ
		TUTORIAL_SETTING,	// チュートリアル設定
		SHOP_INFO,			// ショップ情報
		EX_UNLOCK_INFO,		// EX_UNLOCK
		/// <summary>
		/// Neither Init overload has a case for UNKNOWN: the WWW overload logs it and the byte
		/// overload ignores it.
		/// </summary>
		UNKNOWN,
	}


	// コンストラクタ
	private StageData()
	{
		// Both counts stay 0 until their table is loaded through Init. StageMax comes from the
		// composition entry count and StageMasterMax from the stage master label count.
		m_StageMasterMax = 0;
		m_StageMax = 0;
	}

	// プロパティ - ステージの最大値
	public int StageMax
	{
		get { return m_StageMax; }
	}

	// プロパティ - ステージの総数
	public int StageMasterMax
	{
		get { return m_StageMasterMax; }
	}

	// インスタンス取得
	static public StageData GetInstance()
	{
		// Creates the shared instance the first time this is called. The constructor is private,
		// so this is the only way to get one.
		if(ms_Instance == null) ms_Instance = new StageData();
		return ms_Instance;
	}

	/// <summary>
	/// XMLファイルをデシリアライズして格納する
	/// </summary>
	/// <param name="_bytes">XMLファイルのバイナリ配列</param>
	public void Init(byte[] _bytes, StageData.Kind _kind)
	{
		// Only the composition and the tutorial setting can be loaded from raw bytes. Any other
		// kind falls to default, and the table already held stays in place.
		switch(_kind)
		{
		// ステージ配列情報の設定
		case StageData.Kind.STAGE_COMPOSITION:
		{
			XMLResourceLoader<StageComposition> _loader = new XMLResourceLoader<StageComposition>();
			_loader.Deserialize(_bytes);
			// The deserialized object replaces the whole table, so a second Init of the same kind
			// discards the earlier data. The entries are then sorted by numeric index: with
			// indexes "10" and "2", 10 - 2 = 8 > 0 puts "2" first, which text order would not.
			m_XmlStageComposition = _loader.DeserializedData;

			// 配列でソートしておく
			m_XmlStageComposition.CompositionData.Sort((a, b) => { return int.Parse(a.index) - int.Parse(b.index); });

			// 最大数を取得しておく
			m_StageMax = m_XmlStageComposition.CompositionData.Count;

			Debug.Log("*** StageMax : " + m_StageMax);

		}break;

		// アシスト設定
		case StageData.Kind.TUTORIAL_SETTING:
		{
			XMLResourceLoader<TutorialSetting> _loader = new XMLResourceLoader<TutorialSetting>();
			_loader.Deserialize(_bytes);
			m_XmlTutorialSetting = _loader.DeserializedData;

		} break;

		// エラー
		default:
			break;
		}
	}

	/// <summary>
	/// Download counterpart of the byte overload. It expects a WWW that has already finished and
	/// handles every Kind except UNKNOWN.
	/// </summary>
	public void Init(WWW _www, StageData.Kind _kind)
	{
		switch(_kind)
		{
			// ステージマスターの設定
		case StageData.Kind.STAGE_MASTER:
		{
			XMLResourceLoader<StageMaster> _loader = new XMLResourceLoader<StageMaster>();
			_loader.Deserialize(_www);
			m_XmlStageMaster = _loader.DeserializedData;
			// StageMasterMax counts the label entries, not the highest id among them.
			m_StageMasterMax = m_XmlStageMaster.StageLabel.Count;
			Debug.Log("*** StageMasterMax : " + m_StageMasterMax);
		}break;

		// サウンドマスターの設定
		case StageData.Kind.SOUND_MASTER:
		{
			XMLResourceLoader<SoundMaster> _loader = new XMLResourceLoader<SoundMaster>();
			_loader.Deserialize(_www);
			m_XmlSoundMaster = _loader.DeserializedData;
		}break;

		// ステージ配列情報の設定
		case StageData.Kind.STAGE_COMPOSITION:
		{
			// Same handling as the byte path: replace the table, sort by numeric index, then count
			// the entries as StageMax.
			XMLResourceLoader<StageComposition> _loader = new XMLResourceLoader<StageComposition>();
			_loader.Deserialize(_www);
			m_XmlStageComposition = _loader.DeserializedData;

			// 配列でソートしておく
			m_XmlStageComposition.CompositionData.Sort((a , b) => { return int.Parse(a.index) - int.Parse(b.index); });

			// 最大数を取得しておく
			m_StageMax = m_XmlStageComposition.CompositionData.Count;

			Debug.Log("*** StageMax : " + m_StageMax);
		}break;

		// 解説文取得データ
		case StageData.Kind.QUESTION_TEXT:
		{
			// Text取得用データ
			XMLResourceLoader<QuestionText> _loader = new XMLResourceLoader<QuestionText>();
			_loader.Deserialize(_www);
			m_XmlQuestionText = _loader.DeserializedData;
			// Question entries are sorted ascending by numeric id. GetQuestionData scans in this
			// order, so when several entries fit, the one with the lowest id is returned.
			m_XmlQuestionText.TextInfo.Sort((a , b) => { return int.Parse(a.id) - int.Parse(b.id); });
		}break;

		// ショップ情報
		case StageData.Kind.SHOP_INFO:
		{
			XMLResourceLoader<ShopInfo> _loader = new XMLResourceLoader<ShopInfo>();
			_loader.Deserialize(_www);
			m_XmlShopInfo = _loader.DeserializedData;

		}break;

		// アシスト設定
		case StageData.Kind.TUTORIAL_SETTING:
		{
			XMLResourceLoader<TutorialSetting> _loader = new XMLResourceLoader<TutorialSetting>();
			_loader.Deserialize(_www);
			m_XmlTutorialSetting = _loader.DeserializedData;
		} break;

		// EXUnlock
		case StageData.Kind.EX_UNLOCK_INFO:
		{
			XMLResourceLoader<ExUnlock> _loader = new XMLResourceLoader<ExUnlock>();
			_loader.Deserialize(_www);
			m_XmlExUnlock = _loader.DeserializedData;
		}break;

		// エラー
		default:
			Debug.Log("*** Unknown Init Kind...");
			break;
		}
	}

	// コラボページ判定
	public bool IsCollaboPage(CompositionData _cd)
	{
		// Only the exact text "YES" marks a collaboration page; "yes" or any other value does not.
		return (_cd.collabopage == "YES") ? true : false;
	}

	// ステージマスター取得
	public int GetStageMaster(string _label)
	{
		// Linear search that returns the parsed id of the first label matching exactly, or 0 when
		// no label matches. A non-numeric id makes int.Parse throw.
		foreach(StageLabel SL in m_XmlStageMaster.StageLabel)
		{
			if(SL.label == _label) return int.Parse(SL.id);
		}
		return 0;
	}

	// ステージマスター名称取得
	public string GetStageMasterFronIndex(int _id)
	{		foreach(StageLabel SL in m_XmlStageMaster.StageLabel) {
			// Reverse lookup that compares the stored id text with _id.ToString(), so a stored
			// "05" does not match 5. Returns an empty string when nothing matches.
			if(SL.id == _id.ToString()) return SL.label;
		}
		return string.Empty;
	}

	// サウンドマスター.ラベル
	public int GetSoundMaster(string _label)
	{
		foreach(SoundLabel SL in m_XmlSoundMaster.SoundLabel)
		{
			if(SL.label == _label) return int.Parse(SL.id);
		}
		// Unlike the stage lookup, a missing sound label gives -1, not 0.
		return -1;
	}

	// ステージコンポジション情報
	public IEnumerable<CompositionData> GetMultiStageCompositionDataWhere(Func<CompositionData, bool> _where)
	{
		// The filter is deferred: the predicate runs only when the caller enumerates, over the
		// composition list held at call time and in index order.
		IEnumerable<CompositionData> _labelDatas = from comp in m_XmlStageComposition.CompositionData.Where(_where) select comp;
		return _labelDatas;
	}

	// ステージコンポジション情報
	public CompositionData GetStageCompositionDataWhere(Func<CompositionData, bool> _where)
	{
		IEnumerable<CompositionData> _labelDatas = from comp in m_XmlStageComposition.CompositionData.Where(_where) select comp;
		// Returns the first match in index order, or null when none matches.
		foreach(CompositionData _comp in _labelDatas)
		{
			return _comp;
		}
		return null;
	}
	
	/// <summary>
	/// 指定したページが課金ページか判定する
	/// </summary>
	public bool IsPurchasePage(CompositionData _cd)
	{
		// Any value other than the exact text "NULL" counts as a purchase page, an empty string
		// included.
		if(_cd.purchase == "NULL") return false;
		return true;
	}

	/// <summary>
	/// 指定したページがEXアンロック対象か判定する
	/// </summary>
	public bool IsExunlockPage(CompositionData _cd)
	{
		// Any value other than the exact text "NO" counts as an EX unlock page.
		if(_cd.exunlock == "NO") return false;
		return true;
	}

	/// <summary>
	/// 開始ステージ名取得
	/// </summary>
	public string TutorialStageLabel()
	{
		// The three tutorial accessors read only the first SettingDataInfo entry, so the tutorial
		// setting must be loaded first.
		return m_XmlTutorialSetting.SettingDataInfo[0].label;
	}

	/// <summary>
	/// チュートリアルステージ数取得
	/// </summary>
	public int TutorialStageNum()
	{
		return int.Parse(m_XmlTutorialSetting.SettingDataInfo[0].tutorialNum);
	}

	/// <summary>
	/// 第2開放ページ取得
	/// </summary>
	public string[] TutorialOpenStageLabels()
	{
		// Splits on commas without trimming, so "a, b" yields "a" and " b".
		return m_XmlTutorialSetting.SettingDataInfo[0].nextopen.Split(',');
	}

	// 解説文データ取得
	public TextInfo GetQuestionData(string _label, int _menuItem)
	{
		// Stages are matched by stage master id, not by label text. Among matching entries, the
		// first whose "no" parses to _menuItem is returned, else null.
		int _index = this.GetStageMaster(_label);
		foreach(TextInfo _info in m_XmlQuestionText.TextInfo)
		{
			if(_index != this.GetStageMaster(_info.label)) continue;
			if(_menuItem == int.Parse(_info.no)) return _info;
		}
		return null;
	}

	// idからコンポジションを検索する
	public CompositionData SearchComposition(int _id)
	{
		foreach(CompositionData _info in m_XmlStageComposition.CompositionData)
		{
			// Master ids are treated as 1-based here: a composition whose order maps to id 5 is
			// returned for _id 4. Orders missing from the master give 0 - 1 = -1 and are skipped.
			int _key = this.GetStageMaster(_info.order) - 1;
			if(_key < 0) continue;
			if(_id == _key) return _info;
		}
		return null;
	}

	// アイテムの検索
	public Item SearchShopItem(string _key)
	{
		// Returns the first item whose key equals _key exactly, or null.
		foreach(Item _item in m_XmlShopInfo.Item)
		{
			if(_key == _item.key) return _item;
		}
		return null;
	}

	/// <summary>
	/// Same search as SearchShopItem, but matches the sku field.
	/// </summary>
	public Item SearchShopItemFromSKU(string _sku)
	{
		foreach(Item _item in m_XmlShopInfo.Item)
		{
			if(_sku == _item.sku) return _item;
		}
		return null;
	}

	// EXボタン情報取得
	public ExUnlockInfo SearchExunlockInfo(string _label){

		int _index = this.GetStageMaster(_label);
		if(_index < 0) return null;
		// Returns the first EX unlock entry whose label resolves to the same stage master id as
		// _label, or null.
		foreach(ExUnlockInfo _info in m_XmlExUnlock.ExUnlockInfo)
		{
			if(_index != this.GetStageMaster(_info.label)) continue;
			return _info;
		}
		return null;
	}

	// 言語ごとの解説文を出力する
	public string GetQuestionTextLanguage(TextInfo _info, string _language)
	{
		// The language code selects the translated field, and an unrecognized code falls back to
		// English. For question_no "12" and text "a\nb" the result is ".12 a\n      b".
		switch(_language)
		{
		case "ja": return "."+ _info.question_no + " " +CorrectStringData(_info.ja, int.Parse(_info.question_no));
		case "de": return "."+ _info.question_no + " " +CorrectStringData(_info.de, int.Parse(_info.question_no));
		case "en": return "."+ _info.question_no + " " +CorrectStringData(_info.en, int.Parse(_info.question_no));
		case "es": return "."+ _info.question_no + " " +CorrectStringData(_info.es, int.Parse(_info.question_no));
		case "fr": return "."+ _info.question_no + " " +CorrectStringData(_info.fr, int.Parse(_info.question_no));
		case "it": return "."+ _info.question_no + " " +CorrectStringData(_info.it, int.Parse(_info.question_no));
		case "kr": return "."+ _info.question_no + " " +CorrectStringData(_info.kr, int.Parse(_info.question_no));
		case "pr": return "."+ _info.question_no + " " +CorrectStringData(_info.pr, int.Parse(_info.question_no));
		case "tw": return "."+ _info.question_no + " " +CorrectStringData(_info.tw, int.Parse(_info.question_no));
		case "zh": return "."+ _info.question_no + " " +CorrectStringData(_info.zh, int.Parse(_info.question_no));
		default: return "."+ _info.question_no + " " +CorrectStringData(_info.en, int.Parse(_info.question_no));
		}
	}

	/// <summary>
	/// 次、前の問題を取得
	/// </summary>
	public CompositionData GetNextStageComposition(string _stageLabel, int _vec)
	{
		CompositionData _data = null;

		// ラベルからインデックスを取得
		CompositionData _stageComp = this.GetStageCompositionDataWhere((_tmp) => {
			return (_tmp.order == _stageLabel);
		});
		// Starts from the numeric index of the page whose order equals _stageLabel. StageMax is
		// the ring size.
		int _current = int.Parse(_stageComp.index);
		int _min = 0;
		int _max = StageData.GetInstance().StageMax;
		// Steps at least once and keeps stepping by _vec while it lands on collaboration pages. A
		// collaboration page is returned only through the break, when the event for its stage
		// master id is available.
		do
		{
			_current = _current + _vec;
			// Wraps the position into 0..StageMax-1. With StageMax 10: 9 + 1 = 10 gives 10 % 10 =
			// 0. 0 - 1 = -1 gives a C# remainder of -1, and since the position is negative, -1 +
			// 10 = 9.
			int _residue = ((_current - _min) % (_max - _min));
			_current = (_current >= 0) ? (_residue + _min) : (_residue + _max);

			// order名を取得
			_data = StageData.GetInstance().GetStageCompositionDataWhere((_tmp) => {
				// Finds the page whose numeric index equals the wrapped position.
				return (int.Parse(_tmp.index) == _current);
			});

			// リンク表示OFFなのでスキップ
			if(StageData.GetInstance().IsCollaboPage(_data) == true)
			{
				// 取得した問題番号をコラボの番号に変換
				CollaboBase.EventState _EVENT = SingletonScript<CollaboManagerScript>.Instance.IsEventState(StageData.GetInstance().GetStageMaster(_data.order).ToString());
				
				// イベント開催中なら、移動する以外はスルー
				if(CollaboBase.IsAvailableCollabo(_EVENT)) break;
			}
		}while(StageData.GetInstance().IsCollaboPage(_data) == true);
		
		return _data;
	}

	// 文章フォーマット補正
	private string CorrectStringData(string source, int number)
	{
		string _str = string.Empty;
		// Copies the text one character at a time, adding four spaces after each newline, or six
		// when number is 10 or more. For example "a\nb" with 3 becomes "a\n    b".
		for (int i = 0; i < source.Length; i++)
		{
			_str += source[i];
			if (source[i] == '\n')
			{
				_str += "    ";
				if (number >= 10) _str += "  ";
			}
		}
		return _str;
	}

	// 初期化情報
	public struct InitInfo
	{
		// ファイル名
		public string FileName;
		// 初期化クラス
		public StageData.Kind InitKind;
		// ネットワークファイルかどうか
		public bool NetworkFile;

		// コンストラクタ
		public InitInfo(string _name, StageData.Kind _kind, bool _network )
		{
			// Carries a file name, its Kind and whether it is a network file; the constructor sets
			// all three.
			FileName = _name;
			InitKind = _kind;
			NetworkFile = _network;
		}
	}
}
