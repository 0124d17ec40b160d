/*
 * Fetches the more-apps list from the server and rebuilds the display from the cached copy. Awake
 * subscribes Init to the remote-config fetch event. DownloadMainJson sends the serialized AppInfo
 * with the cached version, and RequestPngs queues the banner and per-app icon downloads. On
 * success the JSON is reloaded from PlayerPrefs, parsed into m_MoreAppsInfo and handed to Setup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Networking;
using Firebase.RemoteConfig;

public class MoreAppsBase : UniversalServerAdverts<MoreAppsInfo>
{
    public string m_DataUrl = "https://functions.example/MoreAppsV2";
    public AppInfo m_Info;
    protected MoreAppsInfo m_MoreAppsInfo;

    protected bool m_ReceivedRemoteConfigValues;

    public MoreAppsBase() : base("MoreAppsInfo")
    {

    }

    protected virtual void Awake()
    {
        InitRemoteConfigBase.m_OnDataFetched += Init;
    }

    protected virtual void OnDestroy()
    {
        InitRemoteConfigBase.m_OnDataFetched -= Init;
    }

    /// <summary>
    /// Shares its version key with MoreApps, so both read the same cached version.
    /// </summary>
    protected string GetCachedVersion()
    {
        return PlayerPrefs.GetString("MoreAppsVersion", "0");
    }

    protected void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("MoreAppsVersion", version);
        // Saved at once so the version survives the app being killed before PlayerPrefs is written
        // on quit.
        PlayerPrefs.Save();
    }

    protected override string GetPersistentPath()
    {
        return Application.persistentDataPath + "/MoreApps/";
    }

    protected virtual void Init(bool newRemoteConfigValues)
    {
        m_ReceivedRemoteConfigValues = true;
    }

    protected void StartLoading()
    {
        string version = FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.MORE_APPS_VERSION).StringValue;
        if (version != GetCachedVersion()) DownloadMainJson(version);
        else LoadFromPersistentIfPossible();
    }

    protected override void RequestPngs(MoreAppsInfo objects)
    {
        if (objects.AppList != null)
        {
            m_PngRequests = new List<PngRequest>();
            // Requests are keyed Main, MainIcon and each app's Name.
            AddPngRequest(objects.MainBannerImageUrl, "Main");
            AddPngRequest(objects.MainBannerIconUrl, "MainIcon");

            foreach (var item in objects.AppList)
            {
                AddPngRequest(item.IconUrl, item.Name);
            }
        }
        else
        {
            Debug.Log("Json not containing applist " + this);
            m_JsonRequest = null;
        }
    }

    protected override void DownloadMainJson(string version)
    {
        m_JsonRequest = new JsonRequest<MoreAppsInfo>(m_DataUrl, JsonUtility.ToJson(m_Info), version);
        Request(m_JsonRequest);
    }
    


    protected void LoadFromPersistentIfPossible()
    {
        try
        {
            if (PlayerPrefs.HasKey(m_PrefsKey))
            {
                string json = PlayerPrefs.GetString(m_PrefsKey);
                m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>(json);
                Setup();            
            }
        }
        catch (System.Exception)
        {
        }
    }

    protected virtual void Setup()
    {
    }

    protected override void DownloadedSuccessfull()
    {
        SetCachedVersion(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.MORE_APPS_VERSION).StringValue);
        LoadFromPersistentIfPossible();
    }
}
