// Stands in for the AdMantle interstitial-ads component: no ad is shown; the calls are kept in a list.
using System.Collections.Generic;
using UnityEngine;

public class AdMantle : MonoBehaviour
{
    /// <summary>Each call: "Cache:RECEIVER" or "Show".</summary>
    public static readonly List<string> Calls = new List<string>();

    public void CacheSplashInterstitialWithFeedback(string receiverName)
    {
        Calls.Add("Cache:" + receiverName);
    }

    public void ShowFullScreenAds()
    {
        Calls.Add("Show");
    }
}
