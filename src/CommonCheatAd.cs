/*
 * One ad rule pairs a network with an ad type and an interval in seconds; the static lookups
 * search the SDK singleton's list for the current network.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonCheatAd
{
    private const float DEFAULT_TIME_INTERVAL = 30f;
    [SerializeField]
    public AdSdkType sdkType;
    [SerializeField]
    public AdType adType;
    [SerializeField]
    public float timeInterval = DEFAULT_TIME_INTERVAL;

    public CommonCheatAd()
    {
    }

    public CommonCheatAd(AdSdkType sdkType, AdType adType, float timeInterval)
    {
        this.sdkType = sdkType;
        this.adType = adType;
        this.timeInterval = timeInterval;
    }

    /// <summary>
    /// A value of -1 means not yet read; once cached, later list or network changes are ignored.
    /// </summary>
    private static float _timeInterval = -1f;

    public static AdType GetAdTypeBySdkType()
    {
        var list = CytarenSdk.Instance.commonCheatAds;
        CommonCheatAd cheatAd = list.Find((a) => a.sdkType == CytarenSdk.Instance.CurrentSdkType);
        // With no match this gives AdType.None, and with duplicates the first entry wins.
        return cheatAd != null ? cheatAd.adType : AdType.None;
    }

    public static float GetTimeIntervalBySdkType()
    {
        if (_timeInterval < 0f)
        {
            var list = CytarenSdk.Instance.commonCheatAds;
            CommonCheatAd cheatAd = list.Find((a) => a.sdkType == CytarenSdk.Instance.CurrentSdkType);
            // With no matching entry this falls back to 30 seconds.
            _timeInterval = cheatAd != null ? cheatAd.timeInterval : DEFAULT_TIME_INTERVAL;
        }

        return _timeInterval;
    }
}
