// Stand-in for the AdMob plug-in, which can't be had here: no ids are checked and no network is
// reached. Loading makes the interstitial ready; a show logs what was shown and uses the ad up.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public static AdSize Banner => new AdSize(320, 50);
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        bool interstitialReady;
        readonly HashSet<string> nativeBanners = new HashSet<string>();

        public static Admob Instance() => instance;

        internal void Reset()
        {
            interstitialReady = false;
            nativeBanners.Clear();
        }

        public void initAdmob(string bannerId, string interstitialId) => Debug.Log("AdMob: initialised");
        public void loadInterstitial() => interstitialReady = true;
        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            Debug.Log(interstitialReady ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded");
            interstitialReady = false;
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) =>
            Debug.Log($"AdMob: banner {instanceName} {size.width}x{size.height} shown at {position}");

        public void removeBanner(string instanceName) => Debug.Log($"AdMob: banner {instanceName} removed");

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string nativeId, string instanceName)
        {
            nativeBanners.Add(instanceName);
            Debug.Log($"AdMob: native banner {instanceName} {size.width}x{size.height} shown at {position}");
        }

        public void removeNativeBanner(string instanceName)
        {
            if (nativeBanners.Remove(instanceName)) Debug.Log($"AdMob: native banner {instanceName} removed");
        }
    }
}
