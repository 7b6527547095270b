// Stand-in for the device plug-in UtilityPlugin (Android: package manager, store, clipboard). The version name is the
// build's (Application.version); no other application is installed unless a test says so with
// UtilityPlugin.SetInstalled(name, true); the store page opened and the clipboard are kept for a test to see.
using System.Collections.Generic;
using UnityEngine;

public static class UtilityPlugin
{
	private static readonly HashSet<string> s_Installed = new HashSet<string>();

	/// <summary>
	/// ストアを開いた回数
	/// </summary>
	public static int OpenStoreCount { get; private set; }

	/// <summary>
	/// クリップボードの内容
	/// </summary>
	public static string ClipBoard { get; private set; }

	public static void Initialize()
	{
		Debug.Log( "[UtilityPlugin] Initialize" );
	}

	public static string GetApplicationVersionName()
	{
		return Application.version;
	}

	public static bool IsInstallApplication( string _name )
	{
		return s_Installed.Contains( _name );
	}

	public static void OpenStore()
	{
		OpenStoreCount++;
		Debug.Log( "[UtilityPlugin] OpenStore" );
	}

	public static void CopyClipBoard( string _text )
	{
		ClipBoard = _text;
	}

	/// <summary>
	/// テスト用: 他のアプリがインストールされているかを決める
	/// </summary>
	public static void SetInstalled( string _name, bool _installed )
	{
		if( _installed )
		{
			s_Installed.Add( _name );
		}
		else
		{
			s_Installed.Remove( _name );
		}
	}
}
