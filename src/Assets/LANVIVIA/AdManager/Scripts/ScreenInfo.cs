using UnityEngine;

namespace jp.co.lanvivia.ad
{
	/// <summary>
	/// 端末の画面の情報
	/// </summary>
	public static class ScreenInfo
	{
		/// <summary>
		/// 1ポイントあたりのピクセル数(広告の大きさはポイントで決まっている)
		/// </summary>
		public static float Scale
		{
			get
			{
#if UNITY_IPHONE && !UNITY_EDITOR
				return IOSAdPluginNativeBridge.Lanvivia_LADAd_GetScreenScale();
#else
				// Androidのdensity(160dpiが1)
				return Screen.dpi / 160f;
#endif
			}
		}
	}
}
