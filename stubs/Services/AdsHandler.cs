// Stand-in for the ad network's plug-in (interstitial ads): prints the request, shows no ad.
using UnityEngine;

public class AdsHandler
{
    public static AdsHandler Instance { get; } = new AdsHandler();

    public void LoadAd() => Debug.Log("Ads: interstitial ad requested");
}
