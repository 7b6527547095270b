/*
 * Null means "nothing requested" throughout: GetAsset returns null for a missing AssetInformation,
 * and IsFinished treats null as done, so absent assets never hold up IsLoadComplete.
 */
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;

/// <summary>
/// ステージ(ページ)ごとのリソース: BGM、背景、問題のサムネイル。
/// Load()で読み込みを始め、IsLoadComplete()で終わりを待つ。Dispose()で参照を解放する
/// </summary>
public class StageselectResource
{
	/// <summary>
	/// 読み込んだステージ
	/// </summary>
	public StageInformation stage;

	public GameAsset menuBgm;
	public GameAsset gameBgm;
	public GameAsset defaultViewBG;

	/// <summary>
	/// 背景のマスク(ステージに無ければnull)
	/// </summary>
	public GameAsset maskForDefaultViewBG;

	/// <summary>
	/// 問題のサムネイル(ページ内の番号順。サムネイルの無い問題はnull)
	/// </summary>
	public GameAsset[] thumbnails = new GameAsset[GameData.QUESTION_NUM];

	/// <summary>
	/// ステージのリソースの読み込みを始める
	/// </summary>
	public void Load( StageInformation _stage )
	{
		stage = _stage;
		menuBgm = GetAsset( _stage.menuBgm );
		gameBgm = GetAsset( _stage.gameBgm );
		defaultViewBG = GetAsset( _stage.defaultViewBG );
		maskForDefaultViewBG = GetAsset( _stage.maskForDefaultViewBG );

		// Uses a fresh array, so this object keeps no thumbnails from an earlier Load.
		thumbnails = new GameAsset[GameData.QUESTION_NUM];
		// Questions beyond the array's length are skipped, and slots past the question count stay
		// null; with 3 questions, only slots 0 to 2 are requested.
		for( int i = 0; i < _stage.questions.Count && i < thumbnails.Length; i++ )
		{
			thumbnails[ i ] = GetAsset( _stage.questions[ i ].thumbnail );
		}
	}

	/// <summary>
	/// 全部読み込み終わったか(失敗も含む)
	/// </summary>
	public bool IsLoadComplete()
	{
		// An asset whose load failed also counts, as long as it reports Finished.
		if( !IsFinished( menuBgm ) || !IsFinished( gameBgm ) || !IsFinished( defaultViewBG ) || !IsFinished( maskForDefaultViewBG ) )
		{
			return false;
		}
		foreach( GameAsset _thumbnail in thumbnails )
		{
			if( !IsFinished( _thumbnail ) )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 参照を解放する
	/// </summary>
	public void Dispose()
	{
		AssetLoadManager _manager = AssetLoadManager.Instance;
		// Each field is overwritten with whatever ReleaseAssetRef returns.
		menuBgm = _manager.ReleaseAssetRef( menuBgm );
		gameBgm = _manager.ReleaseAssetRef( gameBgm );
		defaultViewBG = _manager.ReleaseAssetRef( defaultViewBG );
		maskForDefaultViewBG = _manager.ReleaseAssetRef( maskForDefaultViewBG );
		for( int i = 0; i < thumbnails.Length; i++ )
		{
			thumbnails[ i ] = _manager.ReleaseAssetRef( thumbnails[ i ] );
		}
	}

	private static GameAsset GetAsset( AssetInformation _info )
	{
		return _info != null ? AssetLoadManager.Instance.GetAsset( _info ) : null;
	}

	private static bool IsFinished( GameAsset _asset )
	{
		return _asset == null || _asset.Finished;
	}
}
