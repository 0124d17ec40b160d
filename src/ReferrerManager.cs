/*
 * Keeps a static instance set in Start and parses a referrer string of key=value pairs joined by
 * '&'. Each pair is saved both in PlayerPrefs and in an in-memory dictionary. GetLocalUTMValue
 * reads the saved copy, so it also works in later sessions, while GetUTMValue only sees pairs
 * parsed in the current run. A DataReg key marks local registration.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReferrerManager : MonoBehaviour {

    /// <summary>
    /// m_Instance stays null until this component's Start runs.
    /// </summary>
    public static ReferrerManager m_Instance;

    private Dictionary<string, string> m_UTMTag = new Dictionary<string, string>();

    private void Start()
    {
        m_Instance = this;
    }

    private void RegisterLocaly()
    {
        PlayerPrefs.SetString("DataReg","Reg");
    }

    private bool IsRegisteredLocaly()
    {
        return PlayerPrefs.HasKey("DataReg");
    }

    private void LogFirebaseEvent()
    {
    }

    private void SplitRefferer(string text)
    {
        // Text without any '&' is ignored, so a single pair such as "a=b" is not stored, while
        // "s=x&m=y" stores two keys.
        if (!text.Contains("&"))
        {
            return;
        }

        string[] pairs = text.Split(new string[] { "&" }, System.StringSplitOptions.None);

        for(int i = 0; i < pairs.Length; i++)
        {
            string[] pair = pairs[i].Split(new string[] { "=" }, System.StringSplitOptions.None);
            // Each pair is split at every '=' and only the first two parts are used, so "a=b=c"
            // stores a as b; a part without '=' (such as the empty one after a trailing '&') is
            // skipped, and a repeated key keeps its last value.
            if (pair.Length < 2) continue;
            PlayerPrefs.SetString(pair[0], pair[1]);
            m_UTMTag[pair[0]] = pair[1];
        }
    }

    private string GetUTMValue(string key)
    {
        // Returns an empty string for a key that was not parsed in this run.
        if (m_UTMTag.ContainsKey(key))
        {
            return m_UTMTag[key];
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetLocalUTMValue(string key)
    {
        // Reads any PlayerPrefs key with that name and returns an empty string when it is absent.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            return string.Empty;
        }
    }

    private string GetReferrer()
    {
        return null;
    }

    public string GetDeviceID()
    {
        return null;
    }
}
