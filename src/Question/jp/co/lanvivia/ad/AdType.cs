/*
 * Ad formats with implicit values 0 to 5, so Interstitial is 3.
 */
namespace jp.co.lanvivia.ad
{
	public enum AdType
	{
		Banner,
		VerticalBanner,
		Native,
		Interstitial,
		UnityNative,
		Fullscreen
	}
}
