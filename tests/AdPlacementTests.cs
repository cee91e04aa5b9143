using System;
using UnityEngine;
using Heyzap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules of ADManager's ad placements, which need no scene.</summary>
public class AdPlacementTests
{
    /// <summary>Resets the stand-ins, readies the networks given, runs the placement and returns the one show it logged.</summary>
    static string Shown(Action ready, Action placement)
    {
        // Reset comes before readying, so nothing logged or fetched in an earlier case leaks in.
        // Assert.Single fails on zero lines or on several, so each case also proves that exactly
        // one ad was shown.
        EngineHost.Reset();
        ready();
        placement();
        return Assert.Single(EngineHost.Log);
    }

    /// <summary>
    /// Readies the two networks whose relative order the placements below tell apart.
    /// </summary>
    static void UnityAdsAndHeyzap()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("game");
        HZInterstitialAd.Fetch();
    }

    [Fact]
    public void RemoveAdShowsNothing()
    {
        EngineHost.Reset();
        UnityAdsAndHeyzap();
        AppLovin.PreloadInterstitial();
        // With RemoveAD at 1, all four placements and both banner calls must log nothing, even
        // though three networks are ready.
        PlayerPrefs.SetInt("RemoveAD", 1);
        ADManager.BackPress();
        ADManager.Failed();
        ADManager.Cleared_SoltaNo();
        ADManager.Paused();
        ADManager.ShowBanner(1);
        ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
        Assert.Empty(EngineHost.Log);
    }

    [Fact]
    public void PlacementsPickTheirNetworkInOrder()
    {
        Assert.Equal("StartApp: no ad loaded", Shown(() => { }, ADManager.Failed));
        Assert.StartsWith("Unity Ads:", Shown(UnityAdsAndHeyzap, ADManager.Paused));
        Assert.StartsWith("Unity Ads:", Shown(UnityAdsAndHeyzap, ADManager.Cleared_SoltaNo));
        // The same readiness as the two lines above, yet Failed and Cleared_VelvoZo take Heyzap
        // where Paused and Cleared_SoltaNo took Unity Ads, so the order is set per placement.
        Assert.Equal("Heyzap: interstitial shown", Shown(UnityAdsAndHeyzap, ADManager.Failed));
        Assert.Equal("Heyzap: interstitial shown", Shown(UnityAdsAndHeyzap, ADManager.Cleared_VelvoZo));
        // With only Heyzap ready, the placements that prefer Unity Ads fall back to Heyzap.
        Assert.Equal("Heyzap: interstitial shown", Shown(HZInterstitialAd.Fetch, ADManager.Cleared_SoltaNo));
        Assert.Equal("Heyzap: interstitial shown", Shown(HZInterstitialAd.Fetch, ADManager.Paused));
    }

    [Fact]
    public void BackPressFallsFromHeyzapToAppLovinToStartApp()
    {
        Assert.Equal("Heyzap: interstitial shown", Shown(() => { HZInterstitialAd.Fetch(); AppLovin.PreloadInterstitial(); }, ADManager.BackPress));
        Assert.Equal("AppLovin: interstitial shown", Shown(AppLovin.PreloadInterstitial, ADManager.BackPress));
        Assert.Equal("StartApp: no ad loaded", Shown(() => { }, ADManager.BackPress));
    }

    [Fact]
    public void RewardedAdShowsUnityAdsRewardedZoneWhenReady()
    {
        // ShowRewardedAd is an instance method, so it needs an ADManager attached to a GameObject.
        Assert.Equal("Unity Ads: rewardedVideoZone shown", Shown(() => UnityEngine.Advertisements.Advertisement.Initialize("game"),
            () => new GameObject("Ads").AddComponent<ADManager>().ShowRewardedAd()));
    }
}
