/*
 * Paces ERSANSAN ads. ShowInterstitial prefers a full-screen video once its interval has passed
 * and falls back to an interstitial otherwise, with each tracked by a static timestamp in unscaled
 * seconds. The intervals are re-read from serviceAdStatus on every check. Each show path reports
 * status, quits when the game-ad flag is off, and then calls Java only on Android, with ads on and
 * ERSANSAN current.
 */
using UnityEngine;

public class Ersansan
{
    /// <summary>
    /// CheckShowInterSanfenZhong does nothing while this is false, which is its default.
    /// </summary>
    public static bool requireThreeMinutes = false;

    public static bool IsPingCeZhong
    {
        get
        {
            return CytarenSdk.Instance.serviceAdStatus == 3;
        }
    }

    public static bool IsPingCeOver
    {
        get
        {
            return CytarenSdk.Instance.serviceAdStatus == 4;
        }
    }

    /// <summary>
    /// Starting at -60 lets the first interstitial through at once, while the full video starts at
    /// 0 and waits a whole interval.
    /// </summary>
    private static float last_interstitial_time = -60f;
    private static float last_reward_video_time = 0f;
    private static float last_fullVideo_time = 0f;
    private static float last_inter_fullVideo_time = 0f;

    private static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(233)");
        CytarenSdk.SimAdsStatus("FullVideo", true);
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;

        CytarenSdk.UnityJo.CallStatic("playFullVideo");
    }

    /// <summary>
    /// The interstitial interval is 60 s by default and for status 3, and 10 s for status 4;
    /// fullScreenLimitTime gives 60, 90 and 10 s for the same cases.
    /// </summary>
    private static int interLimitTime
    {
        get
        {
            var t = 60;

            if (IsPingCeZhong)
                t = 60;

            if (IsPingCeOver)
                t = 10;

            return t;
        }
    }

    private static int fullScreenLimitTime
    {
        get
        {
            var t = 60;

            if (IsPingCeZhong)
                t = 90;

            if (IsPingCeOver)
                t = 10;

            return t;
        }
    }

    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(233)");
        CytarenSdk.SimAdsStatus("Interstitial", true);
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }

        if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
            return;

        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;

        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        // Example at status 0: at 70 s the full video wins and stamps 70; at 75 s it is blocked,
        // so the interstitial shows because 75 - (-60) > 60.
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            PlayFullVideo();
            last_fullVideo_time = Time.unscaledTime;
            return;
        }

        if (Time.unscaledTime - last_interstitial_time > interLimitTime)
        {
            ShowInter();
            last_interstitial_time = Time.unscaledTime;
            return;
        }
    }

    public static void PlayFullVideoTime()
    {
        // TEST_ERSANSAN only clears this gate; the Java call below still needs ERSANSAN to be
        // current.
        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN && !CytarenSdk.Instance.TEST_ERSANSAN)
            return;
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            CytarenSdk.LogD("PlayFullVideoTime(233)");
            CytarenSdk.SimAdsStatus("FullVideo", true);
            last_fullVideo_time = Time.unscaledTime;
            if (!CytarenSdk.isShowGameAd)
            {
                Application.Quit();
                return;
            }

            if (Application.platform != RuntimePlatform.Android || CytarenSdk.IsNoAds)
                return;

            if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
                return;

            CytarenSdk.UnityJo.CallStatic("playFullVideo");
        }
    }

    public static void CheckShowInterSanfenZhong()
    {
        if (!requireThreeMinutes)
            return;

        if (!IsPingCeOver)
            return;

        // This uses its own timestamp starting at 0, so the first video needs 180 s and leaves the
        // ShowInterstitial pacing untouched.
        int targetTime = 180;
        if (Time.unscaledTime - last_inter_fullVideo_time < targetTime)
            return;

        last_inter_fullVideo_time = Time.unscaledTime;
        PlayFullVideo();
    }
}
