using UnityEngine;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// クラフトサーバの接続設定とログインユーザー情報(ユーザー情報は端末に保存する)
	/// </summary>
	public static class QCraftWebApiPreference
	{
		private const string KEY_UUID = "qcraft_webapi_uuid";
		private const string KEY_USER_ID = "qcraft_webapi_user_id";
		private const string KEY_DISPLAY_ID = "qcraft_webapi_display_id";

		/// <summary>
		/// API のベース URL(各 API の相対パスをこの後ろにつける)
		/// </summary>
		public static string BaseUrl { get; set; } = "http://localhost/qcraft";

		/// <summary>
		/// ユーザーの UUID(未登録なら空)
		/// </summary>
		public static string UUID
		{
			get { return PlayerPrefs.GetString(KEY_UUID, string.Empty); }
			set { PlayerPrefs.SetString(KEY_UUID, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// ユーザー ID
		/// </summary>
		public static int UserIdAsInteger
		{
			get { return PlayerPrefs.GetInt(KEY_USER_ID, 0); }
			set { PlayerPrefs.SetInt(KEY_USER_ID, value); PlayerPrefs.Save(); }
		}

		/// <summary>
		/// 表示用のユーザー ID
		/// </summary>
		public static string DisplayId
		{
			get { return PlayerPrefs.GetString(KEY_DISPLAY_ID, string.Empty); }
			set { PlayerPrefs.SetString(KEY_DISPLAY_ID, value); PlayerPrefs.Save(); }
		}
	}
}
