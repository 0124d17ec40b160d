/*
 * Posts an initial JSON string to a URL, parses the reply into T and caches the raw text in
 * PlayerPrefs under a key built from T and the version. Run uses the cached text when one exists,
 * so the server is only contacted when no cache exists for that type and version.
 */
using UnityEngine;

public class JsonRequest<T> : ServerRequest
{
    
    protected string m_Url;
    protected string m_IniJson;
    protected string m_Version;
    protected T m_T = default(T);
    protected string m_Json = string.Empty;

    public JsonRequest(string url, string json, string version)
    {
        m_Url = url;
        m_IniJson = json;
        m_Version = version;
        Debug.Log("CTOR " + url + " " + version);
    }

    protected void SaveCache(string json)
    {
        // Example: a type named Config with version 3 gives the key Json_Config_3, so a new
        // version string skips older entries.
        var key = "Json_"+ typeof(T) + "_"+ m_Version;
        Debug.Log("SAVE CACHE "+ key);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }

    protected string GetCached()
    {
        var key = "Json_"+ typeof(T) + "_"+ m_Version;
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public override bool Run()
    {
        var cache = GetCached();
        if(cache != string.Empty)
        {
            Debug.Log("USE CACHE " + cache);
            Data = System.Text.Encoding.UTF8.GetBytes(cache);
            State = ServerRequestState.Completed;
            Completed();
            // Returns false because the request is already finished; true below means a WWW
            // request was created.
            return false;
        }
        else
        {
            var form = new WWWForm();
            form.AddField("text", m_IniJson);
            Www = new WWW(m_Url, form);
            return true;
        }
    }

    public override void Completed()
    {
        var json = System.Text.Encoding.UTF8.GetString(Data);
        m_T = JsonUtility.FromJson<T>(json);
        m_Json = json;
        SaveCache(json);
    }
    
    public T GetObject()
    {
        return m_T;
    }

    public string GetJson()
    {
        return m_Json;
    }

    public override void Reset()
    {
        base.Reset();
        m_T = default(T);
        m_Json = string.Empty;
    }

}
