/*
 * Decides whether to show a store banner at the menu, and opens the store page only after the
 * parental gate grants access. LoadMenuAd keeps the banner hidden once any floor is unlocked,
 * after one showing this session, after four showings in all, or before enough play time. Play
 * time is accumulated in PlayerPrefs on pause and on quit. Awake wires the banner's Image and
 * Close buttons.
 */
using System;
using UnityEngine.SceneManagement;
using MailChimp;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MenuAd : MonoBehaviour
{
    /// <summary>
    /// Set by every Awake, so the most recently awakened instance wins.
    /// </summary>
    public static MenuAd _Instance;

    public IAP m_IAP;
    public GameObject m_Banner;

    /// <summary>
    /// Static, so it survives scene reloads and resets only when the app process restarts.
    /// </summary>
    private static bool m_ShowedThisSession = false;

    private static UnlockDelegate lg;

    /// <summary>
    /// realtimeSinceStartup at the last save, so each save adds only the time played since then.
    /// </summary>
    private static float m_SavedTime = 0;

    void Awake()
    {
        _Instance = this;
        // Requires children named "Image" and "Close" with Button components; Find returns null
        // otherwise and the call throws.
        m_Banner.transform.Find("Image").GetComponent<Button>().onClick.AddListener((delegate
        {
            OpenMenuAdLink();
        }));

        m_Banner.transform.Find("Close").GetComponent<Button>().onClick.AddListener((delegate
        {
            CloseMenuAd(true);
        }));
    }

    public void LoadMenuAd()
    {
        // IsFloorLocked returning false for any of these products means something was bought, so
        // the banner stays hidden.
        if (!m_IAP.IsFloorLocked("unlock_all_floors") || !m_IAP.IsFloorLocked("unlock_1_floor") || !m_IAP.IsFloorLocked("unlock_2_floor") || !m_IAP.IsFloorLocked("unlock_4_floor"))
        {
            Debug.Log("MenuAd_Hide_AlreadyUnlocked");
            return;
        }

        if (m_ShowedThisSession)
        {
            Debug.Log("MenuAd_Hide_AlreadyShowedThisSession");
            return;
        }

        if (PlayerPrefs.HasKey("MenuAd"))
        {
            // The stored count goes 1, 2, 3, 4 as the banner is shown below; at 4 this check hides
            // it, so it appears at most four times in all.
            if (PlayerPrefs.GetInt("MenuAd") > 3)
            {
                Debug.Log("MenuAd_Hide_ShowedMoreThen3");
                return;
            }
        }

        // With a stored total, only that total counts, and under 180 seconds keeps the banner
        // hidden. With no total yet, the current session must reach three minutes.
        if (PlayerPrefs.HasKey("PlayedBefore"))
        {
            var playedTime = PlayerPrefs.GetFloat("PlayedBefore",0);
            Debug.Log(playedTime);
            if (playedTime < 180)
            {
                return;
            }
        }
        else if (Time.realtimeSinceStartup < 60 * 3)
        {
            Debug.Log("MenuAd_Hide_PlayedLessThen3");
            return;
        }
        // The flag and counter are updated before the banner appears, so a repeated call this
        // session returns early.
        m_ShowedThisSession = true;
        if (PlayerPrefs.HasKey("MenuAd"))
        {
            PlayerPrefs.SetInt("MenuAd",PlayerPrefs.GetInt("MenuAd")+1);
        }
        else
        {
            PlayerPrefs.SetInt("MenuAd",1);
        }
        m_Banner.SetActive(true);
    }

    public void CloseMenuAd(bool button)
    {
        m_Banner.SetActive(false);
        if (button)
        {
        }
    }

    void OpenMenuAdLink()
    {
        // The delegates must be set before InitLock. Granted access opens the store page and
        // closes the banner; denial leaves the banner open.
        KidLock._Instance.SetAccessGrantedDelegate(new UnlockDelegate(() =>
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pepiplay.bath2&referrer=utm_source%3DSuperStores%26utm_campaign%3DMenuAd");
            CloseMenuAd(false);
        }));
        KidLock._Instance.SetAccessDeniedDelegate(new UnlockDelegate(() =>
        {
        }));
        KidLock._Instance.InitLock();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            float playedTime = 0;
            if (PlayerPrefs.HasKey("PlayedBefore"))
            {
                playedTime = PlayerPrefs.GetFloat("PlayedBefore");
            }
            
            Debug.Log(playedTime+Time.realtimeSinceStartup-m_SavedTime);
            // Adds the seconds since the last save (or launch) to the stored total; for example,
            // 100 stored plus 90 since launch stores 190, and a later save 30 seconds on stores 220.
            PlayerPrefs.SetFloat("PlayedBefore",playedTime+Time.realtimeSinceStartup-m_SavedTime);
            m_SavedTime = Time.realtimeSinceStartup;
        }
    }

    void OnApplicationQuit()
    {
        float playedTime = 0;
        if (PlayerPrefs.HasKey("PlayedBefore"))
        {
            playedTime = PlayerPrefs.GetFloat("PlayedBefore");
        }
            
        PlayerPrefs.SetFloat("PlayedBefore",playedTime+Time.realtimeSinceStartup-m_SavedTime);
        m_SavedTime = Time.realtimeSinceStartup;
    }
}
