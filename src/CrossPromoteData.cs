/*
 * Loads the list of promoted apps. The response is a bare JSON array, which is wrapped under an
 * "Array" key so JsonUtility can fill CrossPromoteDataFinal. The parsed object and the wrapped
 * text are stored, and the cache keeps the unwrapped response.
 */
using UnityEngine;
using System.Text;
using Newtonsoft.Json;

#region JsonMessedUp
[System.Serializable]
public class CrossPromoteData 
{
    public string VideoUrl;
    public string IconURL;
    public string BackgroundUrl;
    public string DownloadUrl;
    public string DownloadUrl_BougthUser;
    public string AppName;
}

[System.Serializable]
public class CrossPromoteDataFinal
{
    /// <summary>
    /// Must keep the name "Array" to match the key added in Completed.
    /// </summary>
    public CrossPromoteData[] Array;
}
#endregion

public class CrossPromoteJsonRequest : JsonRequest<CrossPromoteDataFinal>
{
    public CrossPromoteJsonRequest(string url, string json, string version) : base(url, json, version)
    {
    }
    public override void Completed()
    {
        var responseJson = System.Text.Encoding.UTF8.GetString(Data);
        // JsonUtility cannot read a top-level array, so the text is wrapped into an object with
        // one field.
        var fixedJsonString = "{ \"Array\": " + responseJson + "}";
        Data = Encoding.UTF8.GetBytes(fixedJsonString);
        m_T = JsonUtility.FromJson<CrossPromoteDataFinal>(fixedJsonString);
        m_Json = fixedJsonString;

        SaveCache(responseJson);
    }
}
