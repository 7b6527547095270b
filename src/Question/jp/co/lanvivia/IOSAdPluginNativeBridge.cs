/*
 * Declares P/Invoke entry points into the native iOS ad plugin and adds no managed logic. The two
 * Create functions return an IntPtr handle, and every other function except GetScreenScale takes
 * that handle as its first argument. Functions prefixed LADViewAd read or set a view ad's frame
 * and scale. Ad network and ad type are passed as plain ints, and spot settings as a JSON string.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.lanvivia
{
	public static class IOSAdPluginNativeBridge
	{
		/// <summary>
		/// The "__Internal" library name makes Unity on iOS bind these entry points to native code
		/// linked into the app binary rather than to a separate library.
		/// </summary>
		[DllImport("__Internal")]
		public static extern IntPtr Lanvivia_LADAd_CreateViewAdInstance(int adNetwork, int adType);

		[DllImport("__Internal")]
		public static extern IntPtr Lanvivia_LADAd_CreateInterstitialAdInstance(int adNetwork, int adType);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_InitializeAd(IntPtr instance, string spotInfoJson);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_Load(IntPtr instance);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_Show(IntPtr instance);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_Hide(IntPtr instance);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_PauseAd(IntPtr instance);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_ResumeAd(IntPtr instance);

		[DllImport("__Internal")]
		public static extern IntPtr Lanvivia_LADAd_DestroyAd(IntPtr instance);

		/// <summary>
		/// Only the game object's name crosses to native code, as a string, not a reference to the
		/// object itself.
		/// </summary>
		[DllImport("__Internal")]
		public static extern void Lanvivia_LADAd_RegisterCallbackHandler(IntPtr instance, string gameObjectName);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADViewAd_SetViewScale(IntPtr instance, float scaleX, float scaleY);

		[DllImport("__Internal")]
		public static extern void Lanvivia_LADViewAd_UpdateViewFrame(IntPtr instance, float x, float y, float w, float h);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetX(IntPtr instance);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetY(IntPtr instance);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetWidth(IntPtr instance);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetHeight(IntPtr instance);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetScaleX(IntPtr instance);

		[DllImport("__Internal")]
		public static extern float Lanvivia_LADViewAd_GetScaleY(IntPtr instance);

		/// <summary>
		/// This is the only function here without an instance handle, so it reads one screen-wide
		/// value shared by all ads.
		/// </summary>
		[DllImport("__Internal")]
		public static extern float Lanvivia_LADAd_GetScreenScale();
	}
}
