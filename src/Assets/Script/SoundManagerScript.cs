/*
 * Plays background music on one inspector-assigned AudioSource and short effects on two
 * AudioSources added in Awake, with a single mute flag gating both. SE values index m_SE for the
 * clip and SE_PARAM for mute, loop and volume, so both need an entry for each value before SE_NUM.
 * ChangeMuteSound flips the flag, stops or restarts the music, and saves option data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class SoundManagerScript : SingletonScript<SoundManagerScript> {

	/// <summary>
	/// One entry per SE value, in enum order.
	/// </summary>
	private static readonly System.Collections.ObjectModel.ReadOnlyCollection<SEInfo>	SE_PARAM = new System.Collections.ObjectModel.ReadOnlyCollection<SEInfo>
	(
		new SEInfo[]
		{
			new SEInfo(	false,	false,	1.0f	),
			new SEInfo(	false,	false,	1.0f	)
		}
	);

	private const	int	CACHE_AUDIO_LIST_MAX	= 5;

	private const	int	SE_SOURCE_MAX	= 2;

	public enum	SE
	{
		BUTTON,
		CLEAR,

		/// <summary>
		/// A count marker, not a playable effect; SEPlay, IsPlayingSE and SEStop ignore it.
		/// </summary>
		SE_NUM,
	}

	public AudioClip[]						m_BGM;
	public AudioClip[]						m_SE;
	public string[]							m_BGMName;
	public AudioClip[]						m_DefaultBGM;

	public AudioSource						m_BGMSource;
	private AudioSource[]					m_SESource		= new AudioSource[ SE_SOURCE_MAX ];

	private List<AudioClip>					m_CacheAudioList;
	private bool							m_Mute;
	public bool Mute{ get { return m_Mute; } set { m_Mute = value; } }

	private struct	SEInfo
	{
		public bool		mute;
		public bool		loop;
		public float	volume;

		public SEInfo( bool _mute, bool _loop, float _volume )
		{
			mute	= _mute;
			loop	= _loop;
			volume	= _volume;
		}
	}

	#region	||======================= UNITY FUNCTIONS =======================||
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		if( this != SingletonScript<SoundManagerScript>.Instance )
		{
			Destroy( this.gameObject );
			return;
		}

		DontDestroyOnLoad( this.gameObject );

		for( int i=0; i<SE_SOURCE_MAX; ++i )
		{
			m_SESource[ i ]		= gameObject.AddComponent<AudioSource>();
		}

		m_CacheAudioList		= new List<AudioClip>();
	}
	#endregion

	#region	||======================= PRIVATE FUNCTIONS =======================||
	#endregion
	
	#region	||======================= PUBLIC FUNCTIONS =======================||
	/// <summary>
	/// BGMのvolumeを変更する
	/// </summary>
	/// <param name="_volume"> 0~1 でセットする </param>
	public void SetBGMVolume( float _volume )
	{
		// Volume changes are dropped while muted, when there is no source, or when nothing is
		// playing.
		if( m_Mute )
		{
			return;
		}

		if( m_BGMSource == null )
		{
			return;
		}

		if( !m_BGMSource.isPlaying )
		{
			return;
		}

		m_BGMSource.volume	= _volume;
	}

	/// <summary>
	/// BGMを引数で再生する
	/// </summary>
	/// <param name="_audio"> 再生したいBGMの入ったAudioClip </param>
	public void BGMPlay( AudioClip _audio )
	{
		if( _audio == null )
		{
			return;
		}
		bool	sameBGM	= false;
		if( m_BGMSource.clip != null )
		{
			// Compares clip names, so asking for the music already loaded does not restart it.
			sameBGM	= m_BGMSource.clip.name.Equals( _audio.name );
		}

		// While muted the clip is not swapped either, so unmuting restarts the previous music.
		if( m_Mute
		||  sameBGM)
		{
			return;
		}

		m_BGMSource.clip	= _audio;
		m_BGMSource.Play();
	}

	public void BGMStop()
	{
		m_BGMSource.Stop();
	}

	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="_se"> 再生したいSEの番号 </param>
	public void SEPlay( SE _se )
	{
		if( m_Mute )
		{
			return;
		}

		if( _se == SE.SE_NUM )
		{
			return;
		}

		// A busy source already playing this clip blocks a second copy; otherwise the first idle
		// source takes the effect. With both sources busy, the request is dropped.
		for( int i=0, m=m_SESource.Length; i<m; ++i )
		{
			if( m_SESource[ i ].isPlaying
			&&	m_SESource[ i ].clip == m_SE[(int)_se] )
			{
				return;
			}
			if(!m_SESource[i].isPlaying)
			{
				m_SESource[i].clip	= m_SE[(int)_se];
				m_SESource[i].mute	= SE_PARAM[(int)_se].mute;
				m_SESource[i].loop	= SE_PARAM[(int)_se].loop;
				m_SESource[i].volume	= SE_PARAM[(int)_se].volume;

				m_SESource[i].Play();
				return;
			}
		}
	}

	/// <summary>
	/// SEを再生しているかどうか
	/// </summary>
	/// <param name="_se">再生しているか確認したいSEの番号</param>
	/// <returns>_seで指定したSEを再生しているかどうか</returns>
	public bool IsPlayingSE( SE _se )
	{
		if( m_Mute )
		{
			return false;
		}

		if( _se == SE.SE_NUM )
		{
			return false;
		}

		for( int i=0, m=m_SESource.Length; i<m; ++i )
		{
			// Reports on the first source holding this clip, even if it has stopped.
			if( m_SESource[ i ].clip == m_SE[(int)_se] )
			{
				return m_SESource[ i ].isPlaying;
			}
		}

		return false;
	}

	/// <summary>
	/// SEを停止する
	/// </summary>
	/// <param name="_se"> 停止したいSEの番号 </param>
	public void SEStop( SE _se )
	{
		if( _se == SE.SE_NUM )
		{
			return;
		}

		for( int i=0, m=m_SESource.Length; i<m; ++i )
		{
			if( m_SESource[ i ].isPlaying
			&&	m_SESource[ i ].clip == m_SE[(int)_se] )
			{
				m_SESource[i].Stop();
				// Clearing the clip keeps IsPlayingSE from matching this source later.
				m_SESource[i].clip				= null;
				break;
			}
		}
	}

	/// <summary>
	/// Muting stops only the music, and effects already playing run on. Either way the new state is
	/// saved through GameData.
	/// </summary>
	public void ChangeMuteSound()
	{
		if( m_Mute )
		{
			m_Mute	= false;
			if( m_BGMSource != null )
			{
				m_BGMSource.Play();
			}
		}
		else
		{
			m_Mute	= true;
			if( m_BGMSource.isPlaying )
			{
				m_BGMSource.Stop();
			}
		}

		GameData.SaveOptionData();
	}
	#endregion
}
