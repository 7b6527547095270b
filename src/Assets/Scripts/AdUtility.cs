/*
 * Computes ad scales and positions in screen pixels and caches interstitial ads by spot. Every
 * value starts from Rate, the smaller of width/960 and height/640, which fits the 960x640 game
 * area on screen. SideSpace and TopSpace are the margins left on each side of that area. The
 * Calc*Scale methods only return a scale. CalcGameSideAdPosition reads the scale already set on
 * the ad, so the caller must apply the scale before asking for the position.
 */
using UnityEngine;
using System.Collections.Generic;
using jp.co.lanvivia.ad;

/// <summary>
/// 広告の設定と配置の計算
/// 
/// 画面は横向き。ゲームは基準の 960x640 を画面の高さ(細長くない画面では幅)に合わせて中央に置く。
/// ゲーム画面の左右の端には1ユニット(64ピクセル)幅の列があり(左の列の上にゲームのボタンが3つ並ぶ)、
/// 画面が基準より横長なら余った所(iPhone5なら88ピクセルずつ)の分だけ列が広がる。ゲーム画面の縦の広告はこの列に置く。
/// ステージ選択・問題選択の縦の広告は余った所に置く。広告の位置と大きさは画面のピクセル(左上が原点)。
/// </summary>
public static class AdUtility
{
	// ---------------------- << 定数定義 >> --------------------------- //
	private const float BASE_WIDTH				= 960f;		// 基準の画面の幅
	private const float BASE_HEIGHT				= 640f;		// 基準の画面の高さ
	private const float HEADER_HEIGHT			= 96f;		// ステージ選択・問題選択のヘッダーの高さ(基準)
	private const float CRAFT_MENU_WIDTH		= 200f;		// クラフト一覧の左メニューの幅(基準)
	private const int	SIDE_BUTTON_NUM			= 3;		// ゲーム画面の左に並ぶボタンの数(やり直し・ヒント(情報)・終了)
	private const float SIDE_COLUMN_WIDTH		= 64f;		// ゲーム画面の左右の列の幅とボタンの大きさ(基準、1ユニット)
	private const float SIDE_AD_MARGIN_POINT	= 10f;		// 横の広告と画面の端の間(ポイント)

	/// <summary>
	/// クラフトの詳細を閉じた時にインタースティシャル広告を出す確率(%)
	/// </summary>
	public const float CRAFT_DETAIL_CLOSED_AD_PROBABILITY = 30f;

	/// <summary>
	/// Keyed by spot identifier. An entry is replaced only when it is missing or null.
	/// </summary>
	private static Dictionary<string, InterstitialAd> s_InterstitialAds = new Dictionary<string, InterstitialAd>();

	/// <summary>
	/// アドネットワークの設定(起動時に読み込む)
	/// </summary>
	public static SpotInformationMaster adSetting { get; set; }

	/// <summary>
	/// ステージ選択・問題選択のヘッダーの大きさ(ピクセル)
	/// </summary>
	public static Vector2 QUESTION_SELECT_HEADER_PIXELS
	{
		// The header height includes the top margin. For example, at 960x720, Rate = min(1, 1.125)
		// = 1, TopSpace = (720-640)/2 = 40, and the header is 40+96 = 136 pixels high.
		get { return new Vector2( Screen.width, TopSpace + HEADER_HEIGHT * Rate ); }
	}

	/// <summary>
	/// クラフト一覧の左メニューの領域(ピクセル、画面の左端から)
	/// </summary>
	public static Vector2 CRAFT_LISTVIEW_MENU_AREA_PIXELS
	{
		get { return new Vector2( SideSpace + CRAFT_MENU_WIDTH * Rate, Screen.height ); }
	}

	/// <summary>
	/// クラフト一覧のリストの領域(ピクセル)
	/// </summary>
	public static Vector2 CRAFT_LISTVIEW_CONTENTS_AREA_PIXELS
	{
		// The list area is the 760-unit width that remains after the menu, scaled by Rate. It does
		// not include SideSpace.
		get { return new Vector2( ( BASE_WIDTH - CRAFT_MENU_WIDTH ) * Rate, BASE_HEIGHT * Rate ); }
	}

	// ---------------------- << 設定 >> --------------------------- //
	/// <summary>
	/// 設定ファイルの中のアドネットワーク設定の名前(日本語版と英語版)
	/// </summary>
	public static string GetSpotInformationMasterName( bool _isJapanese )
	{
		return _isJapanese ? "SpotInformationMaster_ja" : "SpotInformationMaster_en";
	}

	/// <summary>
	/// インタースティシャル広告を出す(スポットごとに作ったものを読み直して使う)
	/// </summary>
	public static void ShowInterstitialAd( string _spotIdentifier )
	{
		InterstitialAd _ad;
		// When creation fails, nothing is cached, so the next call tries to create the ad again.
		if( !s_InterstitialAds.TryGetValue( _spotIdentifier, out _ad ) || _ad == null )
		{
			_ad = AdManager.Instance.CreateInterstitialAd( _spotIdentifier );
			if( _ad == null )
			{
				return;
			}
			s_InterstitialAds[ _spotIdentifier ] = _ad;
		}
		// The ad is loaded again before every show, including when it comes from the cache.
		_ad.Load();
		_ad.Show();
	}

	// ---------------------- << 拡大率 >> --------------------------- //
	/// <summary>
	/// 下のバナー: ゲームの幅に収まるように(拡大はしない)
	/// </summary>
	public static Vector2 CalcBottomAdScale( ViewAd _ad )
	{
		// The scale is capped at 1, so banners only shrink. At Rate 1, a 1024-wide banner gets
		// 960/1024 = 0.9375, and a 320-wide banner stays at 1.
		return Uniform( Mathf.Min( 1f, BASE_WIDTH * Rate / _ad.Size.x ) );
	}

	/// <summary>
	/// 問題選択の下のバナー: _count個並べてゲームの幅に収まるように
	/// </summary>
	public static Vector2 CalcQuestionSelectBottomAdScale( ViewAd _ad, int _count )
	{
		// All _count banners share the game width. At Rate 1, three 400-wide banners give 960/1200
		// = 0.8.
		return Uniform( Mathf.Min( 1f, BASE_WIDTH * Rate / ( _ad.Size.x * _count ) ) );
	}

	/// <summary>
	/// クラフト一覧の下のバナー: リストの領域の幅に収まるように
	/// </summary>
	public static Vector2 CalcCraftListViewBottomAdScale( ViewAd _ad )
	{
		return Uniform( Mathf.Min( 1f, CRAFT_LISTVIEW_CONTENTS_AREA_PIXELS.x / _ad.Size.x ) );
	}

	/// <summary>
	/// ステージ選択・問題選択の横の広告: ヘッダーの下、端から余白をあけた左右の空きに収まるように
	/// </summary>
	public static Vector2 CalcStageSelectSideAdScale( ViewAd _ad )
	{
		// The margin is given in points and converted with ScreenInfo.Scale. It is taken off both
		// the side width and the height below the header.
		float _margin = SIDE_AD_MARGIN_POINT * ScreenInfo.Scale;
		return Fit( _ad, SideSpace - _margin, Screen.height - QUESTION_SELECT_HEADER_PIXELS.y - _margin );
	}

	/// <summary>
	/// ゲーム画面の横の広告: 左はボタンの下、右は高さいっぱいの列に収まるように
	/// </summary>
	public static Vector2 CalcGameSideAdScale( ViewAd _ad, bool _isLeft )
	{
		// The left column loses the three-button stack at its top. The right column uses the full
		// screen height.
		return Fit( _ad, SideColumn, Screen.height - ( _isLeft ? GetCraftGameSideButtonPixels().y : 0f ) );
	}

	/// <summary>
	/// クラフトのゲーム画面の横の広告(ボタンの並びはゲーム画面と同じ)
	/// </summary>
	public static Vector2 CalcCraftGameSideAdScale( ViewAd _ad, bool _isLeft )
	{
		return CalcGameSideAdScale( _ad, _isLeft );
	}

	// ---------------------- << 位置 >> --------------------------- //
	/// <summary>
	/// ゲーム画面の横の広告の位置: 列の中央(左はボタンの下の中央)。拡大率を決めてから呼ぶ
	/// </summary>
	public static Vector2 CalcGameSideAdPosition( ViewAd _ad, bool _isLeft )
	{
		float _width = _ad.Size.x * _ad.GetScale().x;
		float _height = _ad.Size.y * _ad.GetScale().y;
		float _top = _isLeft ? GetCraftGameSideButtonPixels().y : 0f;
		// Centers the ad in the column. For the right side, it is shifted to where the right
		// column starts.
		float _x = ( SideColumn - _width ) / 2f;
		if( !_isLeft )
		{
			_x += Screen.width - SideColumn;
		}
		// Centers the ad vertically below _top. At 1136x640 with a 100x300 ad at scale 1 on the
		// left: x = (152-100)/2 = 26, _top = 192, and y = 192 + (640-192-300)/2 = 266.
		return new Vector2( _x, _top + ( Screen.height - _top - _height ) / 2f );
	}

	/// <summary>
	/// ゲーム画面の左に並ぶボタンの領域(ピクセル、画面の上から): 左の列に1ユニットの正方形が縦に並ぶ
	/// </summary>
	public static Vector2 GetCraftGameSideButtonPixels()
	{
		// The width is the full left column. The height is three 1-unit squares, for example
		// 64*1*3 = 192 at Rate 1.
		return new Vector2( SideColumn, SIDE_COLUMN_WIDTH * Rate * SIDE_BUTTON_NUM );
	}

	// ---------------------- << 内部関数 >> --------------------------- //
	// 基準の画面から実際の画面への倍率
	private static float Rate
	{
		// At 1136x640, Rate = min(1.183, 1) = 1, so the height decides the fit. At 1024x768, Rate
		// = min(1.067, 1.2) = 1.067, so the width decides it.
		get { return Mathf.Min( Screen.width / BASE_WIDTH, Screen.height / BASE_HEIGHT ); }
	}

	// ゲームの左右それぞれの空き(ピクセル)
	private static float SideSpace
	{
		// At 1136x640, this is (1136-960)/2 = 88. It is 0 when the width decides Rate.
		get { return ( Screen.width - BASE_WIDTH * Rate ) / 2f; }
	}

	// ゲーム画面の左右それぞれの列の幅(ピクセル)
	private static float SideColumn
	{
		// At 1136x640, this is 88 + 64 = 152 pixels.
		get { return SideSpace + SIDE_COLUMN_WIDTH * Rate; }
	}

	// ゲームの上の空き(ピクセル)
	private static float TopSpace
	{
		get { return ( Screen.height - BASE_HEIGHT * Rate ) / 2f; }
	}

	// 幅と高さに収まる拡大率
	private static Vector2 Fit( ViewAd _ad, float _width, float _height )
	{
		// Unlike the banner scales, this is not capped at 1, so ads can be enlarged. The Max with
		// 0 keeps a negative space from producing a negative scale.
		return Uniform( Mathf.Max( 0f, Mathf.Min( _width / _ad.Size.x, _height / _ad.Size.y ) ) );
	}

	private static Vector2 Uniform( float _scale )
	{
		return new Vector2( _scale, _scale );
	}
}
