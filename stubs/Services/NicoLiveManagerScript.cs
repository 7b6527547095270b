// Stand-in for the niconico live plug-in's wrapper NicoLiveManagerScript (broadcasting the game on niconico live).
// There is no broadcast: the button only logs and is counted.
using UnityEngine;

public static class NicoLiveManagerScript
{
	public static int ButtonCount { get; private set; }

	public static void OnNicoNicoButton( Transform _parent )
	{
		ButtonCount++;
		Debug.Log( "[NicoLive] button (no broadcast)" );
	}
}
