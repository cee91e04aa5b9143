// Stand-ins for the StartApp, Heyzap, AppLovin and Unity Ads SDKs, which can't be had here: no ids
// are checked and no network is reached. Loading, fetching, preloading or initialising makes that
// network's ad ready; a show logs which network showed which ad and uses the ad up.
using System;
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool loaded;
        internal static void Reset() => loaded = false;

        public class SplashConfig
        {
            public enum Theme { BLAZE }
            internal Theme theme;
            public SplashConfig setTheme(Theme theme) { this.theme = theme; return this; }
        }

        public static void init() => Debug.Log("StartApp: initialised");
        public static void loadAd() => loaded = true;

        public static void showAd()
        {
            Debug.Log(loaded ? "StartApp: interstitial shown" : "StartApp: no ad loaded");
            loaded = false;
        }

        public static void showSplash(SplashConfig config) => Debug.Log("StartApp: splash shown with theme " + config.theme);
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) => Debug.Log("Heyzap: started");

        internal static void Reset()
        {
            HZInterstitialAd.ready = false;
            HZIncentivizedAd.ready = false;
        }
    }

    public static class HZInterstitialAd
    {
        internal static bool ready;
        public static void Fetch() => ready = true;
        public static bool IsAvailable() => ready;

        public static void Show()
        {
            Debug.Log(ready ? "Heyzap: interstitial shown" : "Heyzap: no interstitial fetched");
            ready = false;
        }
    }

    public static class HZIncentivizedAd
    {
        internal static bool ready;
        public static void Fetch() => ready = true;
        public static bool IsAvailable() => ready;

        public static void Show()
        {
            Debug.Log(ready ? "Heyzap: incentivized ad shown" : "Heyzap: no incentivized ad fetched");
            ready = false;
        }
    }
}

public static class AppLovin
{
    static bool preloaded;
    internal static void Reset() => preloaded = false;
    public static void SetSdkKey(string key) { }
    public static void InitializeSdk() => Debug.Log("AppLovin: initialised");
    public static void PreloadInterstitial() => preloaded = true;
    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        Debug.Log(preloaded ? "AppLovin: interstitial shown" : "AppLovin: no interstitial preloaded");
        preloaded = false;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        internal static void Reset() => ready = false;
        public static void Initialize(string gameId) => ready = true;
        public static bool IsReady() => ready;
        /// <summary>
        /// The placement is ignored here and one flag serves every placement, whereas the Unity Ads
        /// SDK tracks readiness per placement.
        /// </summary>
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show("defaultZone", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log(ready ? "Unity Ads: " + placementId + " shown" : "Unity Ads: no ad ready for " + placementId);
            var result = ready ? ShowResult.Finished : ShowResult.Failed;
            ready = false;
            // The result callback runs at once, inside Show, whereas the real SDK calls it when
            // the ad closes.
            options?.resultCallback?.Invoke(result);
        }
    }
}
