// Stand-in for the Google Analytics v4 plug-in: a scene component that logs events (no network) and keeps
// the last ones; the latest awake instance is the one getInstance returns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 instance;
    public readonly List<string> loggedEvents = new List<string>();

    void Awake() { instance = this; }

    public static GoogleAnalyticsV4 getInstance() { return instance != null ? instance : null; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string e = eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value;
        loggedEvents.Add(e);
        if (loggedEvents.Count > 100) loggedEvents.RemoveAt(0);
        Debug.Log("[GoogleAnalytics] LogEvent " + e);
    }

    public static string GetBundleIdentifier() { return Application.identifier; }
}
