/*
 * Wraps MGC's interstitial, full-screen and rewarded video calls to Java behind guards on the
 * game-ad flag, platform, no-ads switch and current network. Only PlayFullVideoTime is paced, with
 * a fixed 30 s gap.
 */
using UnityEngine;

public class MengGongChang
{


    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(MGC)");
        CytarenSdk.SimAdsStatus("Interstitial", true);
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;

        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        ShowInter();
    }

    public static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(MGC)");
        CytarenSdk.SimAdsStatus("FullVideo", true);
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;

        CytarenSdk.UnityJo.CallStatic("playFullVideo");
    }

    private static float last_fullVideo_time = 0;
    private static int fullScreenLimitTime
    {
        get
        {
            return 30;
        }
    }

    public static void PlayFullVideoTime()
    {
        // TEST_MGC only clears this gate; PlayFullVideo still returns early unless MGC is current,
        // yet the timestamp is set anyway.
        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC && !CytarenSdk.Instance.TEST_MGC)
            return;
        // The timestamp starts at 0, so calls at 31 s and 50 s yield one show.
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            CytarenSdk.LogD("PlayFullVideoTime(MGC)");
            CytarenSdk.SimAdsStatus("FullVideo", true);
            last_fullVideo_time = Time.unscaledTime;
            PlayFullVideo();
        }
    }

    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;

        // Here the quit check comes after the platform and network checks, so it runs only on
        // Android with MGC current.
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        CytarenSdk.UnityJo.CallStatic("playVideo");
    }

    public static void PlayVideo(System.Action _delegateEvent)
    {
        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;

        // This replaces any earlier callback, and it is stored only when the guards above pass.
        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();
    }

}
