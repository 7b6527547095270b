// Stand-in for the niconico live plug-in's wrapper NicoLiveManagerScript (broadcasting the game on niconico live).
// There is no broadcast: the button only logs.
using UnityEngine;

public static class NicoLiveManagerScript
{
	public static void OnNicoNicoButton( Transform _parent )
	{
		Debug.Log( "[NicoLive] button (no broadcast)" );
	}
}
