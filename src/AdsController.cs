/*
 * Tracks when a rewarded ad was last watched and treats content as unlocked for 20 minutes
 * afterwards. The timestamp is saved in PlayerPrefs under AdsTimer, so it survives restarts, and
 * IsUnlockedWithAds reloads it on every call.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

    public static AdsController m_Instance;
    public System.DateTime m_TimeWatched;
    private int m_UnlockedWithAdsTime = 20;

    private void Awake()
    {
        if(m_Instance == null)
        {
            m_Instance = this;
        }
    }
    
    public void SetTimeWatched()
    {
        m_TimeWatched = System.DateTime.Now;
        // Written with DateTime.ToString and read back with DateTime.Parse, and both use the
        // current culture's format.
        PlayerPrefs.SetString("AdsTimer", m_TimeWatched.ToString());
    }

    public bool IsUnlockedWithAds()
    {
        LoadTimer();
        var time = System.DateTime.Now - m_TimeWatched;

        // Example: watched at 10:00 and checked at 10:15 gives 15 minutes, so true; at 10:20 it
        // gives false.
        bool unlockedWithAds = time.TotalMinutes < m_UnlockedWithAdsTime;

        return unlockedWithAds;
    }

    // Use this for initialization
    private void Start ()
    {
        InitRemoteConfigBase.m_OnDataFetched += UpdateMaxTimer;
        LoadTimer();
    }

    public void UpdateMaxTimer(bool newData)
    {
        if (newData) m_UnlockedWithAdsTime = (int)Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CROSS_PROMO_UNLOCK_TIME).LongValue;
    }
    
    public string GetTimeleftString()
    {
        var timeLeft = System.DateTime.Now - m_TimeWatched;
        // Example: 5 min 30 s elapsed leaves 14:30. Only the Minutes and Seconds parts are
        // formatted, so hours are dropped.
        timeLeft = new System.TimeSpan(0, m_UnlockedWithAdsTime, 0) - timeLeft;
        string timeText = timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");
        return timeText;
    }

    private void LoadTimer()
    {
        if (PlayerPrefs.HasKey("AdsTimer"))
        {
            m_TimeWatched = System.DateTime.Parse(PlayerPrefs.GetString("AdsTimer"));
        }
        else
        {
            // A fallback far in the past makes the elapsed time exceed 20 minutes, so nothing
            // counts as unlocked.
            m_TimeWatched = new System.DateTime(2000, 1, 1);
        }
    }
}
