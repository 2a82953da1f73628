// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV3 component: `instance` is the
// live one (set in Awake, as the plug-in does); LogScreen prints the screen name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Debug.Log("GoogleAnalyticsV3.LogScreen: " + title); }
}
