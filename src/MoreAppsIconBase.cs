/*
 * Fetches a single promoted-app icon whose image comes embedded as base64 in the JSON rather than
 * as a separate download. It keeps its own prefs and version keys apart from the full more-apps
 * list. On success the cached JSON is reparsed, and Setup, overridden by subclasses, builds the
 * visuals.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Networking;
using Firebase.RemoteConfig;

public class MoreAppsIconBase : UniversalServerAdverts<MoreAppsInfo>
{
    public string m_DataUrl = "https://functions.example/MoreApps";
    public AppInfo m_Info;
    private MoreAppsInfo m_MoreAppsInfo;

    public MoreAppsIconBase() : base("MoreAppsIconInfo")
    {
        
    }

    void Awake()
    {
        // The fetch may already have finished before this object woke, so Init is called directly
        // instead of only subscribing to the event.
        if (InitRemoteConfigBase.m_DataFetched)
        {
            Init(false);
        }
        else
        {
            InitRemoteConfigBase.m_OnDataFetched += Init;
        }
    }

    void OnDestroy()
    {
        InitRemoteConfigBase.m_OnDataFetched -= Init;
    }

    protected string GetCachedVersion()
    {
        return PlayerPrefs.GetString("MoreAppsIconInfoVersion", "0");
    }

    protected void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("MoreAppsIconInfoVersion", version);
        PlayerPrefs.Save();
    }

    protected override string GetPersistentPath()
    {
        return Application.persistentDataPath + "/MoreAppsIcon/";
    }

    protected virtual void Init(bool newRemoteConfigValues)
    {
        string version = FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.MORE_APPS_ICON_VERSION).StringValue;
        if (version != GetCachedVersion()) DownloadMainJson(version);
        else LoadFromPersistentIfPossible();
    }

    protected override void RequestPngs(MoreAppsInfo objects)
    {
        if (objects.IconBinary != null && objects.IconBinary != string.Empty)
        {
            // The list is left empty because the image needs no download.
            m_PngRequests = new List<PngRequest>();
            // Invalid base64 throws FormatException here.
            byte[] image = System.Convert.FromBase64String(objects.IconBinary);
            SaveFile(GetPersistentPath(), image, "Icon.png");
        }
        else
        {
            Stop();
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
                Debug.Log("LOAD OK " + this);
            }
        }
        catch (System.Exception)
        {
        }
    }

    protected override void DownloadedSuccessfull()
    {
        SetCachedVersion(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.MORE_APPS_ICON_VERSION).StringValue);
        LoadFromPersistentIfPossible();
    }

    /// <summary>
    /// No-op here; subclasses supply the store action.
    /// </summary>
    public virtual void OpenStore()
    {

    }

    protected virtual void Setup()
    {
        
    }
}
