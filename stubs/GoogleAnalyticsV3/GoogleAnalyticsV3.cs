// Stand-in for the Google Analytics V3 plug-in: it records and logs what it is sent; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static readonly List<string> Sent = new List<string>();

    void Record(string what)
    {
        Sent.Add(what);
        Debug.Log("GoogleAnalytics: " + what);
    }

    public void LogScreen(string title) { Record("screen " + title); }

    public void LogEvent(string category, string action, string label, long value)
    {
        Record("event " + category + "/" + action + "/" + label + "/" + value);
    }
}
