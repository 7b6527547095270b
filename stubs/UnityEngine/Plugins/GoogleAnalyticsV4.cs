// Stand-in for the Google Analytics v4 plug-in: no analytics service is reached; the screens logged go to the log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string bundleIdentifier;
    public string bundleVersion;

    public void LogScreen(string title)
    {
        Debug.Log("GA LogScreen: " + title);
    }
}
