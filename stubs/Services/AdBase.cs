// Stand-in for the LANVIVIA ad SDK: what its ad objects (ViewAd, UnityNativeAd, InterstitialAd) share. An ad holds the
// spot AdManager chose; a
// load succeeds on the next frame and then calls callback.onAdLoaded.
using System;
using System.Collections;
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	/// <summary>
	/// 広告の読み込み結果の通知先
	/// </summary>
	public class AdCallback
	{
		public Action onAdLoaded;
		public Action<string> onAdLoadFailed;
	}

	public abstract class AdBase : MonoBehaviour
	{
		public AdCallback callback = new AdCallback();

		public string SpotIdentifier { get; private set; }
		public AdType Type { get; private set; }
		public bool IsLoaded { get; private set; }

		private bool m_IsLoading = false;

		internal void Setup( string _spotIdentifier, AdType _type )
		{
			SpotIdentifier = _spotIdentifier;
			Type = _type;
		}

		public void Load()
		{
			if( m_IsLoading )
			{
				return;
			}
			m_IsLoading = true;
			StartCoroutine( LoadAd() );
		}

		protected virtual void OnLoaded()
		{
		}

		private IEnumerator LoadAd()
		{
			yield return null;
			m_IsLoading = false;
			IsLoaded = true;
			OnLoaded();
			if( callback.onAdLoaded != null )
			{
				callback.onAdLoaded();
			}
		}
	}
}
