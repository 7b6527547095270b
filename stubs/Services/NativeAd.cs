// Stand-in for the LANVIVIA ad SDK's jp.co.lanvivia.ad.NativeAd, the base of the game's native ad row scripts
// (iMobileListNativeAdScript, iMobileListRectAngleAdScript). It shows nothing.
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	public class NativeAd : MonoBehaviour
	{
		public virtual void CreateNativeAd()
		{
		}
	}
}
