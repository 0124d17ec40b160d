/*
 * Fetches a push-notification banner description from a server function, posting the serialized
 * m_Info with a version, then requests its image under the name "PushBanner".
 * UniversalServerAdverts drives that sequence; this class supplies the JSON request and the image
 * list. After a successful download it reloads the info saved in PlayerPrefs under m_PrefsKey and
 * calls Setup. Init is subscribed in Awake to run whenever remote config data is fetched: it
 * downloads when the remote version differs from the cached one and otherwise loads the cache.
 * Setup is an empty hook for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using Firebase.RemoteConfig;

public class PushNotificationsBase : UniversalServerAdverts<PushNotificationInfo>
{
    public PushNotificationsBase () : base ("PushNotificationInfo")
    {
    }

    [SerializeField]
    private AppInfo m_Info;

    protected PushNotificationInfo m_PushNotificationInfo;
    protected string m_DataUrl = "https://functions.example/CustomPushNotification";


    protected virtual void Awake ()
    {
        InitRemoteConfigBase.m_OnDataFetched += Init;
    }

    protected virtual void OnDestroy ()
    {
        InitRemoteConfigBase.m_OnDataFetched -= Init;
    }

    protected virtual void Init (bool newRemoteConfigValues)
    {
        string version = FirebaseRemoteConfig.GetValue (InitRemoteConfigBase.PUSH_NOTIFICATION_VERSION).StringValue;
        if (version != GetCachedVersion ()) DownloadMainJson (version);
        else LoadFromPersistentIfPossible ();
    }

    protected override void DownloadMainJson (string version)
    {
        m_JsonRequest = new JsonRequest<PushNotificationInfo> (m_DataUrl, JsonUtility.ToJson (m_Info), version);
        Request (m_JsonRequest);
    }

    protected override void RequestPngs (PushNotificationInfo objects)
    {
        // A null parse result clears m_JsonRequest and requests no images.
        if (objects != null) {
            m_PngRequests = new List<PngRequest> ();
            AddPngRequest (objects.ImageUrl, "PushBanner");
        }
        else {
            Debug.Log ("Json null " + this);
            m_JsonRequest = null;
        }
    }

    protected void LoadFromPersistentIfPossible ()
    {
        // Any parse error is swallowed, leaving m_PushNotificationInfo unchanged and skipping
        // Setup.
        try {
            if (PlayerPrefs.HasKey (m_PrefsKey)) {
                string json = PlayerPrefs.GetString (m_PrefsKey);
                m_PushNotificationInfo = JsonUtility.FromJson<PushNotificationInfo> (json);
                Setup ();
            }
        }
        catch (Exception) {
        }
    }

    protected override void DownloadedSuccessfull ()
    {
        SetCachedVersion (FirebaseRemoteConfig.GetValue (InitRemoteConfigBase.PUSH_NOTIFICATION_VERSION).StringValue);
        LoadFromPersistentIfPossible ();
    }


    /// <summary>
    /// Returns "0" when no version has been stored yet.
    /// </summary>
    protected string GetCachedVersion ()
    {
        return PlayerPrefs.GetString ("PushNotificationVesion", "0");
    }

    protected void SetCachedVersion (string version)
    {
        PlayerPrefs.SetString ("PushNotificationVesion", version);
        PlayerPrefs.Save ();
    }

    protected override string GetPersistentPath ()
    {
        return Application.persistentDataPath + "/PushNotification/";
    }

    protected virtual void Setup ()
    {
    }
}
