/*
 * Sets up several ad SDKs when its scene starts, then loads scene 1 after six seconds. Most static
 * helpers show or hide AdMob banners, native banners or interstitials, and each returns early
 * unless the "RemoveAD" PlayerPrefs value is 0. The interstitial helpers try networks in a fixed
 * order and fall back to StartApp, which has no readiness check. The static showInterstitial flag
 * is set in Start and cleared once Update or Interstitial shows an AdMob interstitial. The helpers
 * rely on Start having run first, since only Start initializes the SDKs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using admob;
using StartApp;
using Heyzap;

public class ADManager : MonoBehaviour {

    /// <summary>
    /// Being static, the flag is shared by every instance; it allows at most one flag-gated AdMob
    /// interstitial each time Start sets it.
    /// </summary>
    public static bool showInterstitial = false;

    /// <summary>
    /// WaitForSeconds counts scaled time, so this wait only ends if Time.timeScale is above zero.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(6);
        // Loads the scene at build index 1.
        Application.LoadLevel(1);

        
    }
    void Start()
    {
        // Resets the time scale so the six-second wait in Wait cannot stall if an earlier scene
        // left the game paused at zero.
        Time.timeScale = 1f;

        // The coroutine resumes on a later frame, so all the SDK setup below runs before the level
        // change.
        StartCoroutine(Wait());

        showInterstitial = true;
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        Admob.Instance().loadInterstitial();

        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        HZInterstitialAd.Fetch();

        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        // Each show helper checks RemoveAD itself, so Start can call them without its own check.
        ShowBanner(1);

        // The instance names "Small", "Medium" and "Large" are the keys HideNativeBanner needs to
        // remove each banner.
        ShowNativeBanner_Small(280, 80, 3, "Small");
        ShowNativeBanner_Medium(280, 150, 6, "Medium");
        ShowNativeBanner_Large(280, 250, 7, "Large");

        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
    }

    void Update()
    {
        // GetInt returns 0 for a missing key, so ads stay on until a non-zero value is stored.
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            // FindObjectsOfType also counts this instance, so any second ADManager makes the count
            // exceed one.
            if (FindObjectsOfType(GetType()).Length > 1)
                Destroy(gameObject);

            // A show needs both the shared flag and a loaded AdMob interstitial; a new load is
            // requested right after, so a later one can be ready.
            if (showInterstitial && Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
                Admob.Instance().loadInterstitial();
                showInterstitial = false;
            }
            else
                Admob.Instance().loadInterstitial();
        }
    }

    /// <summary>
    /// Unlike Interstitial, this calls showInterstitial without checking readiness or the shared
    /// flag.
    /// </summary>
    public static void ShowInterstitial()
    {

        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showInterstitial();
            Admob.Instance().loadInterstitial();

        }
    }

    /// <summary>
    /// Repeats Update's branch without the RemoveAD check, and clears the same shared flag.
    /// </summary>
    public void Interstitial()
    {
        if (showInterstitial && Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
            Admob.Instance().loadInterstitial();
            showInterstitial = false;
        }
        else
            Admob.Instance().loadInterstitial();
    }

    public static void ShowStartappSplash()
    {

        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            StartAppWrapper.showSplash(
            new StartAppWrapper.SplashConfig()
                .setTheme(StartAppWrapper.SplashConfig.Theme.BLAZE)
            );
        }
    }



    /// <summary>
    /// The banner is named "defaultBanner", the same name HideBanner passes to remove it.
    /// </summary>
    public static void ShowBanner(int pos)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showBannerRelative(AdSize.Banner, pos, 0, "defaultBanner");
         }
    }
  

    public static void HideBanner()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
    }



    public static void ShowNativeBanner_Small(int width, int height, int pos, string instance)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showNativeBannerRelative(new AdSize(width, height), pos, 0, "YOUR_ADMOB_NATIVE_SMALL_ID", instance);
        }
    }

    /// <summary>
    /// Differs from ShowNativeBanner_Small only in the unit ID argument.
    /// </summary>
    public static void ShowNativeBanner_Small2(int width, int height, int pos, string instance)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showNativeBannerRelative(new AdSize(width, height), pos, 0, string.Empty, instance);
        }
    }

    public static void ShowNativeBanner_Medium(int width, int height, int pos, string instance)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showNativeBannerRelative(new AdSize(width, height), pos, 0, "YOUR_ADMOB_NATIVE_MEDIUM_ID", instance);
        }
    }

    public static void ShowNativeBanner_Large(int width, int height, int pos, string instance)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().showNativeBannerRelative(new AdSize(width, height), pos, 0, "YOUR_ADMOB_NATIVE_LARGE_ID", instance);
        }
    }

    public static void HideNativeBanner(string instance)
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            Admob.Instance().removeNativeBanner(instance);
        }
    }

    /// <summary>
    /// Order is Heyzap, then AppLovin, then StartApp. AppLovin and StartApp get a new preload after
    /// showing, but the Heyzap interstitial is not fetched again here.
    /// </summary>
    public static void BackPress()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd();
            }
        }
    }

    /// <summary>
    /// Order is Heyzap, the default Unity Ads placement, AppLovin, AdMob, then StartApp.
    /// </summary>
    public static void Failed()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
           else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                // No AdMob reload here; Update's else branch requests one on the next frame while
                // an ADManager is active and ads are on.
                Admob.Instance().showInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd();
            }
        }
    }


    /// <summary>
    /// Same network order as Failed.
    /// </summary>
    public static void Cleared_VelvoZo()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd();
            }
        }
    }

    /// <summary>
    /// Puts Unity Ads ahead of Heyzap; the rest of the chain matches Failed.
    /// </summary>
    public static void Cleared_SoltaNo()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd();
            }
        }
    }

    /// <summary>
    /// Same order as Cleared_SoltaNo: Unity Ads first.
    /// </summary>
    public static void Paused()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
            else if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            else
            {
                // When no other network reports an ad ready, StartApp is shown anyway, then
                // reloaded for the next call.
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd();
            }
        }
    }
    //////////////////////
    /// VIDEO                          ////////
    public void ShowRewardedAd()
    {
        // A fetch started here is shown only after IsAvailable reports it, which may be on a later
        // call; this method also skips the RemoveAD check.
        HZIncentivizedAd.Fetch();
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone"))
        {
            // Only the Unity Ads path passes a result callback; the Heyzap show below has none.
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", options);
        }
        else if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        // Finished takes no action here; only Skipped and Failed log a message.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
