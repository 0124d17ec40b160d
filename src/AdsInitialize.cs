/*
 * Sets up the ironSource, SuperAwesome and Kidoz rewarded ads and picks a network through a
 * weighted rotation. AdsPriorityData lists network names with counts. GetAdType expands that list
 * so each name appears count times, then picks the entry at the saved AdIndex modulo the total, so
 * advancing m_AdIndex rotates the choice. CanShowAd checks a network's readiness and ShowAd plays
 * it. Closing a SuperAwesome ad unlocks floors through FloorLocks.
 */
using System.Collections.Generic;
using System.Linq;

using System;
using KidozSDK;
using UnityEngine;
using tv.superawesome.sdk.publisher;
using GoogleMobileAds.Api;

/// <summary>
/// One network entry: its name, as matched by the ShowAd and CanShowAd switches, and its weight in
/// the rotation.
/// </summary>
[Serializable]
public class AdsPriority
{
    public string m_Name;
    public int m_Count;

    public AdsPriority(string name,int count)
    {
        m_Name = name;
        m_Count = count;
    }
}

/// <summary>
/// Its shape matches the JSON held in the default AdPriority string.
/// </summary>
[Serializable]
public class AdsPriorityData
{
    public List<AdsPriority> m_Data = new List<AdsPriority>();
    public AdsPriorityData() {}
}

public class AdsInitialize : MonoBehaviour {
    
    private string m_AppKey = "YOUR_IRONSOURCE_APP_KEY";
    private int m_SAVID = 0;
    public static AdsInitialize m_Instance;
    public bool m_KidozReady = false;

    public AdsPriorityData m_Data;

    /// <summary>
    /// Backed by the PlayerPrefs key AdIndex, so the rotation position survives restarts; it
    /// defaults to 0.
    /// </summary>
    public int m_AdIndex
    {
        set { Debug.Log("Set index " + value); PlayerPrefs.SetInt("AdIndex", value); }
        get { return PlayerPrefs.GetInt("AdIndex", 0); }
    }

    private string m_AdPriority
    {
        // The default weights give KIDOZ 12, SUPERAWESOME 1 and CROSSPROMO 1, out of a total of
        // 14.
        get { return PlayerPrefs.GetString("AdPriority" 
            ,"{\"m_Data\":[{\"m_Name\":\"KIDOZ\",\"m_Count\":12},{\"m_Name\":\"SUPERAWESOME\",\"m_Count\":1},{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}"); }
        set { PlayerPrefs.SetString("AdPriority", value); }
    }
    
    // Use this for initialization
    void Awake()
    {
        InitRemoteConfigBase.m_OnDataFetched += Init;
    }

    void Start () {
        // Assigned in Start, so m_Instance is still null for code that runs before this Start.
        m_Instance = this;

        IronSource.Agent.init(m_AppKey, IronSourceAdUnits.REWARDED_VIDEO);
        
        AwesomeAds.init(true);

        // SuperAwesome videos play in landscape, with the back and close buttons disabled until
        // the ad ends.
        SAVideoAd.setConfigurationProduction();
        SAVideoAd.setOrientationLandscape();
        SAVideoAd.disableBackButton();
        SAVideoAd.disableCloseButton();
        SAVideoAd.enableCloseAtEnd();

        Kidoz.SetiOSAppPauseOnBackground(true);
        // These Kidoz callbacks keep m_KidozReady in step with the load state of the rewarded ad.
        Kidoz.rewardedReady += rewardedReady;
        Kidoz.rewardedOnLoadFail += rewardedOnLoadFail;
        Kidoz.rewardedOnNoOffers += rewardedOnNoOffers;

        PreloadAd();
    }

    private void Init(bool newRemoteConfigValues)
    {
        if (newRemoteConfigValues) m_AdPriority = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.ADS_PRIORITY).StringValue;
        m_Data = JsonUtility.FromJson<AdsPriorityData>(m_AdPriority);
    }

    public void PreloadAd()
    {
        // A SuperAwesome video is loaded only when none is cached, and its callback is set in the
        // same branch.
        if (!SAVideoAd.hasAdAvailable(m_SAVID))
        {
            SAVideoAd.load(m_SAVID);
            SAVideoAd.setCallback((placementID, evt) =>
            {
                // Only the adClosed event calls UnlockWithAds; other SuperAwesome events are
                // ignored.
                if(evt == SAEvent.adClosed)
                    FloorLocks.m_Instance.UnlockWithAds();
            });
        }

        // Kidoz is asked to load only once its SDK reports that it is initialised.
        if(Kidoz.isInitialised())
        {
            Kidoz.loadRewardedAd(false);
        }
    }

    public void ShowAd(string type)
    {
        // Type strings not listed here fall through the switch and show nothing.
        switch (type)
        {
            case "CROSSPROMO":
                {
                    CrossPromoteVideo.m_Instance.Play();
                } break;
            case "IRONSOURCE":
                {
                    IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");
                } break;
            case "SUPERAWESOME":
                {
                    SAVideoAd.play(m_SAVID);
                } break;
            case "KIDOZ":
                {
                    Kidoz.showRewarded();
                    // The shown ad is used up; rewardedReady sets the flag again for the next one.
                    m_KidozReady = false;
                } break;
        }
    }

    public string GetAdType()
    {
        // Example with the default weights: the sum is 14, KIDOZ fills indices 0–11, SUPERAWESOME
        // is 12 and CROSSPROMO is 13. An AdIndex of 27 gives 27 % 14 = 13, so CROSSPROMO. If the
        // list is empty or all counts are 0, the sum is 0 and the modulo throws.
        var sum = m_Data.m_Data.Sum(x=>x.m_Count);

        var adsList = new List<string>();

        for(int i=0;i< m_Data.m_Data.Count;i++)
        {
            adsList.AddRange(Enumerable.Repeat(m_Data.m_Data[i].m_Name, m_Data.m_Data[i].m_Count));
        }

        return adsList[m_AdIndex % sum];
    }

    public bool CanShowAd(string type)
    {
        switch (type)
        {
            case "CROSSPROMO":
                {
                    var state = CrossPromoteVideo.m_Instance.IsReady();
                    Debug.Log("Can show cross promo " + state);
                    return state;
                }
            case "IRONSOURCE":
                {
                    var state = IronSource.Agent.isRewardedVideoAvailable();
                    Debug.Log("Can show iron source " + state);
                    return state;
                }
            case "SUPERAWESOME":
                {
                    var state = SAVideoAd.hasAdAvailable(m_SAVID);
                    Debug.Log("Can show super awesome " + state);
                    return state;
                }
            case "KIDOZ":
                {
                    Debug.Log("Can show kidoz " + m_KidozReady);
                    return m_KidozReady;
                }
        }

        return false;
    }

    void OnApplicationPause(bool isPaused)
    {
        // Forwards the app's pause and resume state to ironSource.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    void rewardedReady(string value)
    {
        m_KidozReady = true;
    }

    /// <summary>
    /// A load failure or an empty offer list both clear the ready flag, so CanShowAd("KIDOZ")
    /// returns false until rewardedReady fires again.
    /// </summary>
    void rewardedOnLoadFail(string value)
    {
        m_KidozReady = false;
    }

    void rewardedOnNoOffers(string value)
    {
        m_KidozReady = false;
    }
}
