// Stand-in for the LANVIVIA ad SDK's AdManager (jp.co.lanvivia.ad; it wraps Nend, AmoAd, AdMob, i-mobile, Chartboost and
// Five). As the SDK does, it takes the game's spot setting (SpotInformationMaster), picks one network's information
// for a spot (by the probability table when the spot says useLottery) and creates the SDK's ad objects for it:
// ViewAd (banners), UnityNativeAd (native list rows) and InterstitialAd. A spot the setting does not hold gets no ad
// (null). The ad objects are children of the AdManager's object, which is kept across scenes as the SDK's native views
// are. No ad network is contacted: each load succeeds on the next frame.
using System.Linq;
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	public class AdManager : MonoBehaviour
	{
		private static AdManager s_Instance;

		public static AdManager Instance
		{
			get
			{
				if( s_Instance == null )
				{
					GameObject _object = new GameObject( "AdManager" );
					DontDestroyOnLoad( _object );
					s_Instance = _object.AddComponent<AdManager>();
				}
				return s_Instance;
			}
		}

		private SpotInformationMaster m_Setting;

		public void Init( SpotInformationMaster _setting )
		{
			m_Setting = _setting;
			Debug.Log( "[Ad] Init: " + ( _setting == null || _setting.spotList == null ? 0 : _setting.spotList.Count ) + " spots" );
		}

		public ViewAd CreateViewAd( string _spotIdentifier )
		{
			ViewAd _ad = Create<ViewAd>( _spotIdentifier, _spotIdentifier.Contains( "Vertical" ) ? AdType.VerticalBanner : AdType.Banner );
			if( _ad != null )
			{
				// バナーの大きさ(ポイント)を画面のピクセルに
				Vector2 _points = _ad.Type == AdType.VerticalBanner ? new Vector2( 50f, 320f ) : new Vector2( 320f, 50f );
				_ad.Size = _points * ScreenInfo.Scale;
			}
			return _ad;
		}

		public UnityNativeAd CreateUnityNativeAd( string _spotIdentifier )
		{
			return Create<UnityNativeAd>( _spotIdentifier, AdType.UnityNative );
		}

		public InterstitialAd CreateInterstitialAd( string _spotIdentifier )
		{
			return Create<InterstitialAd>( _spotIdentifier, AdType.Interstitial );
		}

		private T Create<T>( string _spotIdentifier, AdType _type ) where T : AdBase
		{
			AdInformation _information = SelectAd( _spotIdentifier );
			if( _information == null )
			{
				Debug.Log( "[Ad] no ad for the spot " + _spotIdentifier );
				return null;
			}
			GameObject _object = new GameObject( _spotIdentifier );
			_object.transform.parent = transform;
			T _ad = _object.AddComponent<T>();
			_ad.Setup( _spotIdentifier, _type );
			return _ad;
		}

		// スポットの広告を選ぶ(抽選ありなら確率表で)
		private AdInformation SelectAd( string _spotIdentifier )
		{
			if( m_Setting == null || m_Setting.spotList == null )
			{
				return null;
			}
			SpotInformation _spot = m_Setting.spotList.FirstOrDefault( _s => _s != null && _s.identifier == _spotIdentifier );
			if( _spot == null || _spot.ads == null || _spot.ads.Count == 0 )
			{
				return null;
			}
			if( !_spot.useLottery || _spot.probabilityTable == null || _spot.probabilityTable.Count < _spot.ads.Count )
			{
				return _spot.ads[ 0 ];
			}
			float _total = _spot.probabilityTable.Take( _spot.ads.Count ).Sum();
			float _value = Random.value * _total;
			for( int i = 0; i < _spot.ads.Count; i++ )
			{
				_value -= _spot.probabilityTable[ i ];
				if( _value < 0f )
				{
					return _spot.ads[ i ];
				}
			}
			return _spot.ads[ _spot.ads.Count - 1 ];
		}
	}
}
