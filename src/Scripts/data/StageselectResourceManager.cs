/*
 * Keeps the current stage's resources, one StageselectResource at a time. Reading currentResource
 * compares the held stage with GameData.CurrentStage.stage. When they differ, it disposes the old
 * resource and starts loading the new one, so reading the property can itself start a load. Init
 * and LoadNextNode wait until that resource has loaded.
 */
using System.Collections;

/// <summary>
/// 選んでいるステージ(GameData.PlayStageIndex)のリソースを持つ
/// </summary>
public class StageselectResourceManager
{
	private static StageselectResourceManager s_Instance;
	public static StageselectResourceManager Instance
	{
		get
		{
			if( s_Instance == null ){
				s_Instance = new StageselectResourceManager();
			}
			return s_Instance;
		}
	}

	private StageselectResource m_Current;

	/// <summary>
	/// 選んでいるステージのリソース。ステージが変わっていたら読み込み直す
	/// </summary>
	public StageselectResource currentResource
	{
		get
		{
			var _stage = GameData.CurrentStage.stage;
			if( m_Current == null || m_Current.stage != _stage ){
				if( m_Current != null ){
					m_Current.Dispose();
				}
				m_Current = new StageselectResource();
				m_Current.Load( _stage );
			}
			return m_Current;
		}
	}

	/// <summary>
	/// 選んでいるステージのリソースを読み込む
	/// </summary>
	public IEnumerator Init()
	{
		StageselectResource _resource = currentResource;
		// Checks once per frame, with no time limit.
		while( !_resource.IsLoadComplete() ){
			yield return null;
		}
	}

	/// <summary>
	/// ページを移った後(_next:次へ、false:前へ。GameData.PlayStageIndexは呼ぶ側が更新済み)、
	/// 移った先のリソースを読み込む
	/// </summary>
	public IEnumerator LoadNextNode( bool _next )
	{
		// _next is not used. Init picks up the new stage through currentResource, but only once
		// the caller iterates the returned enumerator.
		return Init();
	}
}
