/*
 * Ad network choices; the members take the implicit values 0 to 5 in declared order.
 */
namespace jp.co.lanvivia.ad
{
	public enum AdNetwork
	{
		Nend,
		AmoAd,
		AdMob,
		iMobile,
		Chartboost,
		Five
	}
}
