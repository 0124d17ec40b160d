/*
 * Holds the remote-config key names and their default version, plus a static fetched flag that
 * FetchComplete sets. Init starts the fetch; FetchComplete, back on the main thread, activates what
 * was fetched and hands the m_OnDataFetched subscribers whether new values arrived. Once the flag is true, Update drops all
 * m_OnDataFetched subscribers and disables the component. Because the flag is static, one fetch
 * stops every instance.
 */
using System.Threading.Tasks;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Events;

public class InitRemoteConfigBase : MonoBehaviour
{
    public static bool m_DataFetched;
    public static UnityAction<bool> m_OnDataFetched;

    public const string SIDE_BANNER_VERSION = "SideBanerVersion";
    public const string MORE_APPS_VERSION = "MoreAppsVersion";
    public const string MORE_APPS_ICON_VERSION = "MoreAppsIconVersion";
    public const string CROSS_PROMO_VERSION = "CrossPromoteVersion";
    public const string CROSS_PROMO_UNLOCK_TIME = "CrossPromoteUnlockTime";
    public const string ADS_PRIORITY = "AdsPriority";
    public const string CAN_WATCH_ADS = "CanWatchAds";
    public const string PUSH_NOTIFICATION_VERSION = "PushNotificationVesion";
    public const string XMAS = "ActivateXmasEvent";
    public const string REQUEST_RETRY_TIMES = "RequestRetryTimes";

    /// <summary>
    /// Default version, given both as an int and as a string.
    /// </summary>
    public const int DefaultVersionInt = 0;
    public const string DefualtVersion = "0";

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        if (m_DataFetched == true)
        {
            // Subscribers are released here; this method does not invoke them.
            m_OnDataFetched = null;
            enabled = false;
        }
    }

    private void Init()
    {
        FirebaseRemoteConfig.FetchAsync().ContinueWithOnMainThread(FetchComplete);
    }

    private void FetchComplete(Task fetchTask)
    {
        m_DataFetched = true;
        bool newValues = FirebaseRemoteConfig.ActivateFetched();
        if (m_OnDataFetched != null) m_OnDataFetched(newValues);
    }
}
