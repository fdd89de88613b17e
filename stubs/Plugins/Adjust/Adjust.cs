// Stands in for the Adjust SDK v3 (attribution events): events are kept in a list; nothing is sent.
using System.Collections.Generic;
using System.Globalization;

public class Adjust
{
    /// <summary>Each event as "token" or "token:revenue".</summary>
    public static readonly List<string> Events = new List<string>();

    public static void trackEvent(string eventToken, Dictionary<string, string> parameters = null)
    {
        Events.Add(eventToken);
    }

    public static void trackRevenue(double cents, string eventToken = null, Dictionary<string, string> parameters = null)
    {
        Events.Add(eventToken + ":" + cents.ToString(CultureInfo.InvariantCulture));
    }
}
