/*
 * Caches more-apps data on the device: image bytes go to files, while the version string and JSON
 * go to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Text;
using UnityEngine.UI;

public class MoreApps : MonoBehaviour
{
    public Button m_Button;
    public Image m_Sprite;
    public AppInfo m_Info;

    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        // The name is appended directly, so path must end with a directory separator.
        File.WriteAllBytes(path + name, bytes);
    }

    protected string GetCachedVersion()
    {
        return PlayerPrefs.GetString("MoreAppsVersion", "0");
    }

    protected void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("MoreAppsVersion", version);
    }

    protected void SaveJSON(string value)
    {
        PlayerPrefs.SetString("MoreAppsInfo", value);
    }

    protected string GetJSON()
    {
        if (PlayerPrefs.HasKey("MoreAppsInfo"))
        {
            return PlayerPrefs.GetString("MoreAppsInfo");
        }
        // Returns empty when nothing has been cached yet, so callers must check before parsing.
        return string.Empty;
    }
}
