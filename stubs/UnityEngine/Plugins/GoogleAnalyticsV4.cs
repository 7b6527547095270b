// Stand-in for the Google Analytics v4 plug-in: no analytics service is reached; the screens logged are kept.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string bundleIdentifier;
    public string bundleVersion;

    /// <summary>The screens logged, newest last.</summary>
    public readonly List<string> Screens = new List<string>();

    public void LogScreen(string title)
    {
        Screens.Add(title);
        Debug.Log("GA LogScreen: " + title);
    }
}
