/*
 * Holds the loaded stage composition in one lazily created instance and computes wrapping page
 * indices over its stage list.
 */
using jp.co.lanvivia.physics.data;

/// <summary>
/// 読み込んだステージ構成を保持する
/// </summary>
public class StageCompositionManager
{
	private static StageCompositionManager s_Instance;
	public static StageCompositionManager Instance
	{
		get
		{
			if( s_Instance == null ){
				s_Instance = new StageCompositionManager();
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// AssetBundle "General" から読み込んだステージ構成
	/// </summary>
	public StageComposition compositionData;

	/// <summary>
	/// 次(_next:false なら前)のページ番号。端まで行ったら反対側に回る
	/// </summary>
	public int GetNextPageIndex( int _pageIndex, bool _next )
	{
		int _count = compositionData.stageList.Count;
		// Adding the count keeps the dividend non-negative when stepping back. With 5 stages, 0
		// back gives (0-1+5)%5 = 4 and 4 forward gives 0. An empty list divides by zero.
		return ( _pageIndex + ( _next ? 1 : -1 ) + _count ) % _count;
	}
}
