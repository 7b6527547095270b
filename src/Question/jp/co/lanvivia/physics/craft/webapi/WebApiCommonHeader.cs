using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// 全 API 共通のヘッダ情報(端末とアプリの情報)
	/// </summary>
	public class WebApiCommonHeader
	{
		/// <summary>配信プラットフォーム名</summary>
		public string PlatformName { get; private set; }
		/// <summary>アプリバージョン</summary>
		public string AppVersion { get; private set; }
		/// <summary>OS名</summary>
		public string OsName { get; private set; }
		/// <summary>OSバージョン</summary>
		public string OsVersion { get; private set; }
		/// <summary>端末名</summary>
		public string DeviceName { get; private set; }

		public WebApiCommonHeader()
		{
#if UNITY_ANDROID
			PlatformName = "GooglePlay";
			OsName = "Android";
#else
			PlatformName = "AppStore";
			OsName = "iOS";
#endif
			AppVersion = Application.version;
			OsVersion = SystemInfo.operatingSystem;
			DeviceName = SystemInfo.deviceModel;
		}

		/// <summary>
		/// HTTP ヘッダに展開する(ユーザーは UUID で識別する)
		/// </summary>
		public Dictionary<string, string> ToHeaders()
		{
			var headers = new Dictionary<string, string>();
			headers.Add("Content-Type", "application/json");
			headers.Add("PlatformName", PlatformName);
			headers.Add("AppVersion", AppVersion);
			headers.Add("OsName", OsName);
			headers.Add("OsVersion", OsVersion);
			headers.Add("DeviceName", DeviceName);
			if (!string.IsNullOrEmpty(QCraftWebApiPreference.UUID))
			{
				headers.Add("UUID", QCraftWebApiPreference.UUID);
			}
			return headers;
		}
	}
}
