// Stand-in for the LANVIVIA ad SDK's jp.co.lanvivia.ad.NativeAd, the base of the game's native ad row scripts
// (iMobileListNativeAdScript, iMobileListRectAngleAdScript). It only remembers that the row asked for its ad.
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	public class NativeAd : MonoBehaviour
	{
		public bool IsCreated { get; private set; }

		public virtual void CreateNativeAd()
		{
			IsCreated = true;
		}
	}
}
