/*
 * Paces Momoyu ads: interstitial and full-video requests share ShowNewInterstitial and its single
 * timestamp. Banners are gated by time since the last recorded close. Negative starting stamps let
 * the first request after launch pass.
 */
using UnityEngine;

public class Momoyu
{
    public static float last_closed_banner_time = 0 - 180;

    public static bool IsNormal
    {
        get
        {
            // Status 1 or 3 counts as normal and 4 as frequent; any other status keeps the default
            // intervals.
            return CytarenSdk.Instance.serviceAdStatus == 1 || CytarenSdk.Instance.serviceAdStatus == 3;
        }
    }

    public static bool IsFrequant
    {
        get
        {
            return CytarenSdk.Instance.serviceAdStatus == 4;
        }
    }

    private static float last_interstitial_time = 0 - 300;

    public static bool onlyPangolin
    {
        get
        {
            if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
                return false;

            if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
                return false;

            // This is queried from Java on each read, and is false off Android, with ads off, or
            // when Momoyu is not current.
            return CytarenSdk.UnityJo.CallStatic<bool>("onlyPangolin");
        }
    }

    public static void PlayFullVideo()
    {
        ShowNewInterstitial();
    }

    private static int interLimitTime
    {
        get
        {
            return newInterstitialLimitTime;
        }
    }

    private static int fullScreenLimitTime
    {
        get
        {
            return newInterstitialLimitTime;
        }
    }

    private static int newInterstitialLimitTime
    {
        get
        {
            // Example: onlyPangolin true gives 180 s and false gives 300 s; status 4 overrides
            // both with 30 s.
            var t = onlyPangolin ? 3 * 60 : 5 * 60;

            if (IsNormal)
                t = onlyPangolin ? 3 * 60 : 5 * 60;

            if (IsFrequant)
                t = 30;

            return t;
        }
    }

    private static int bannerLimitTime
    {
        get
        {
            var t = 3 * 60;

            if (IsNormal)
                t = 3 * 60;

            if (IsFrequant)
                t = 30;

            return t;
        }
    }

    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(Momoyu)");
        CytarenSdk.SimAdsStatus("Interstitial", true);
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;

        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        ShowNewInterstitial();
    }

    public static void ShowNewInterstitial()
    {
        if (Time.unscaledTime - last_newInterstitial_time > newInterstitialLimitTime)
        {
            // The stamp is set before the quit and platform checks, so even a blocked call starts
            // a new wait.
            last_newInterstitial_time = Time.unscaledTime;
            CytarenSdk.LogD("NewInterstitial(Momoyu)");
            CytarenSdk.SimAdsStatus("NewInterstitial", true);
            if (!CytarenSdk.isShowGameAd)
            {
                Application.Quit();
                return;
            }

            if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
                return;
            if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
                return;

            CytarenSdk.UnityJo.CallStatic("showNewInterstitialAd");
        }
    }

    public static void ShowBanner(int offset)
    {
        // Nothing is stamped here, so calls keep passing after the window; for example, a banner
        // closed at 100 s under normal status allows shows again from 280 s.
        if (Time.unscaledTime - last_closed_banner_time > bannerLimitTime)
        {
            if (CytarenSdk.IsNoAds || CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
                return;

            CytarenSdk.UnityJo.CallStatic("showBanner", offset);
        }
    }

    public static void UpdateLastClosedBannerTime()
    {
        Debug.Log("********* UpdateLastClosedBannerTime");
        last_closed_banner_time = Time.unscaledTime;
    }

    private static float last_fullVideo_time = 0 - 180;
    private static float last_newInterstitial_time = 0 - 300;
}
