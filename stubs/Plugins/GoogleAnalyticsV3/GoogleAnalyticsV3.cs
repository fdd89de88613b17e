// Stands in for Google Analytics for Unity v3 (GoogleAnalyticsV3 component): hits are kept in a list; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    /// <summary>Each event hit as "category|action|label|value".</summary>
    public static readonly List<string> Hits = new List<string>();

    /// <summary>How many of the hits DispatchHits has handed on so far (nothing leaves).</summary>
    public static int Dispatched;

    public void LogEvent(EventHitBuilder builder)
    {
        LogEvent(builder.category, builder.action, builder.label, 0);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Hits.Add(eventCategory + "|" + eventAction + "|" + eventLabel + "|" + value);
    }

    public void DispatchHits()
    {
        Dispatched = Hits.Count;
    }
}
