/*
 * Drives the clear-count Animator through two bools and reads whether it has reached its End
 * state, finding the animator again on each call through the scene's ClearCountListener.
 */
using UnityEngine;

/// <summary>
/// 画面のクリアカウント(カウントダウン)の表示
/// ClearCountListener のついたアニメーターを動かす
/// </summary>
public static class ClearCount
{
	private const string INIT_KEY			= "Init";
	private const string RESET_KEY			= "Reset";
	private const string END_ANIME_NAME		= "End";

	/// <summary>
	/// カウントを表示して開始する / 消して戻す
	/// </summary>
	public static void ViewClearCount( bool _view )
	{
		if( !_view ){ ClearCountListener.Reset(); }

		Animator _anime = GetAnimator();
		if( _anime == null ){ return; }
		// Showing sets both Init and Reset to false; hiding resets the listener first, then sets
		// both to true.
		_anime.SetBool(INIT_KEY, !_view);
		_anime.SetBool(RESET_KEY, !_view);
	}

	/// <summary>
	/// カウントが終わったか
	/// </summary>
	public static bool IsCountFinish()
	{
		Animator _anime = GetAnimator();
		if( _anime == null ){ return false; }
		return _anime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME);
	}

	private static Animator GetAnimator()
	{
		// With no listener in the scene, both public methods do nothing and IsCountFinish returns
		// false.
		ClearCountListener _listener = Object.FindObjectOfType<ClearCountListener>();
		return ( _listener != null ) ? _listener.GetComponent<Animator>() : null;
	}
}
