// Stand-in for the ad service: there is no ad network here, so each request is printed, no ad is
// shown and no reward is given.
using System;

public class AdManager
{
    public static readonly AdManager Instance = new AdManager();
    public bool isShowingAds;

    public void OnBannerShow() => Console.WriteLine("ad: banner requested");

    public void OnInterstitialShow() => Console.WriteLine("ad: interstitial requested");

    public void OnRewardShow() => Console.WriteLine("ad: rewarded requested");
}
