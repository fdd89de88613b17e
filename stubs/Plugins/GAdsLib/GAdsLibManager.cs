// Stands in for the GAdsLib interstitial-ads manager: no ad is shown; the calls are kept in a list.
using System.Collections.Generic;

public static class GAdsLibManager
{
    /// <summary>The receiver name of each ShowCachedInterstitial call.</summary>
    public static readonly List<string> Shown = new List<string>();

    public static void ShowCachedInterstitial(string receiverName)
    {
        Shown.Add(receiverName);
    }
}
