/*
 * Wraps PlayerPrefs so that every key gets KEY_PREFIX in front, which keeps these entries apart
 * from other saved keys. SetString calls Save right away instead of waiting for the application to
 * quit.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// クラフト用の端末保存(Q 本体の PlayerPrefs のキーと混ざらないように前置きをつける)
	/// </summary>
	public static class CraftPlayerPrefs
	{
		private const string KEY_PREFIX = "qcraft_";

		public static string GetString(string _key, string _defaultValue)
		{
			return PlayerPrefs.GetString(KEY_PREFIX + _key, _defaultValue);
		}

		public static void SetString(string _key, string _value)
		{
			PlayerPrefs.SetString(KEY_PREFIX + _key, _value);
			PlayerPrefs.Save();
		}
	}
}
