// Stand-in for the rewarded-video ad wrapper RewardVideoManagerScript (an ad network's rewarded video SDK). A video
// "plays" for one frame and then reports that it was shown to the end: the callback gets (true, message).
// PlayCount counts the videos shown.
using System;
using System.Collections;
using UnityEngine;

public class RewardVideoManagerScript : SingletonScript<RewardVideoManagerScript>
{
	/// <summary>
	/// 最後まで見せた動画の数
	/// </summary>
	public int PlayCount { get; private set; }

	private bool m_IsInitialized = false;

	void Awake()
	{
		if( this != SingletonScript<RewardVideoManagerScript>.Instance )
		{
			Destroy( gameObject );
			return;
		}
		DontDestroyOnLoad( gameObject );
	}

	public void Initialize()
	{
		m_IsInitialized = true;
		Debug.Log( "[RewardVideo] Initialize" );
	}

	/// <summary>
	/// 動画を再生して、結果(成功, メッセージ)を返す
	/// </summary>
	public void PlayRewardVideo( Action<bool, string> _callback )
	{
		Debug.Log( "[RewardVideo] Play (initialized: " + m_IsInitialized + ")" );
		StartCoroutine( Play( _callback ) );
	}

	private IEnumerator Play( Action<bool, string> _callback )
	{
		yield return null;
		PlayCount++;
		_callback( true, "completed" );
	}
}
