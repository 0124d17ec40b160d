/*
 * Downloads an advert JSON and then its images, polled from FixedUpdate. A completed JSON request
 * triggers RequestPngs, and once every image request completes the images are written to the
 * persistent path and the raw JSON is kept in PlayerPrefs. An error at either stage calls Stop,
 * which drops both requests so polling goes idle. Request scheduling and retries come from
 * UniversalServerNegotiator.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;


[Serializable]
public class VideoComponents
{
    public string m_AppName;
    public string m_Applink;
    public string m_VideoLink;
    public Texture2D m_Icon;
    public Texture2D m_Background;

    /// <summary>
    /// Only the name and links are set here; m_Icon and m_Background stay null.
    /// </summary>
    public VideoComponents(string name, string link, string video)
    {
        m_AppName = name;
        m_Applink = link;
        m_VideoLink = video;
    }
}


public class UniversalServerAdverts<T> : UniversalServerNegotiator
{
    protected JsonRequest<T> m_JsonRequest;
    /// <summary>
    /// Null means the image stage has not started, and FixedUpdate uses that to decide whether to
    /// call RequestPngs.
    /// </summary>
    protected System.Collections.Generic.List<PngRequest> m_PngRequests;
    protected string m_PrefsKey;

    public UniversalServerAdverts(string prefsKey)
    {
        m_PrefsKey = prefsKey;
    }

    protected virtual void DownloadMainJson(string version)
    {
    }

    /// <summary>
    /// Returns null when the file is absent or its bytes fail to decode, because the throw and any
    /// other exception are caught. LoadImage resizes the 2x2 placeholder to the image's real size.
    /// </summary>
    protected Texture2D LoadPersistentImage(string path)
    {
        Texture2D tReturn = null;
        Texture2D pTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        try
        {
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                if (!pTexture.LoadImage(bytes))
                {
                    throw new Exception("Cant load image " + path);
                }
                pTexture.EncodeToPNG();
                pTexture.filterMode = FilterMode.Bilinear;
                pTexture.wrapMode = TextureWrapMode.Clamp;
                pTexture.Apply();
                tReturn = pTexture;
            }
        }
        catch (Exception)
        {
        }
        if (tReturn == null) Destroy(pTexture);
        return tReturn;
    }

    protected void FixedUpdate()
    {
        try
        {
            if (m_JsonRequest != null)
            {
                if (m_JsonRequest.State == ServerRequestState.Error)
                {
                    Debug.Log("Cant download json request so abort update " + this);
                    Stop();
                }
                else if (m_JsonRequest.State == ServerRequestState.Completed)
                {
                    // RequestPngs must either assign m_PngRequests or clear m_JsonRequest, as the
                    // base does, otherwise this branch runs again on the next step.
                    if (m_PngRequests == null)
                    {
                        Debug.Log("PNGS " + this);
                        RequestPngs(m_JsonRequest.GetObject());
                    }
                    else
                    {
                        bool bFull = true;
                        bool bErrors = false;

                        foreach (PngRequest item in m_PngRequests)
                        {
                            if (item.State != ServerRequestState.Completed)
                            {
                                bFull = false;
                            }
                            if (item.State == ServerRequestState.Error)
                            {
                                bErrors = true;
                            }
                        }

                        // An error on any one image aborts the whole set, even while other images
                        // are still downloading.
                        if (bErrors)
                        {
                            Debug.Log("Textures download has errors " + this);
                            Stop();
                        }
                        else if (bFull)
                        {
                            Debug.Log("FULL OK " + this);
                            bool bFinishedWithNoErrors = false;
                            try
                            {
                                foreach (PngRequest item in m_PngRequests)
                                {
                                    SaveFile(GetPersistentPath(), item.GetData(), item.GetName() + ".png");
                                }
                                bFinishedWithNoErrors = true;
                            }
                            catch (Exception e)
                            {
                                Debug.Log(e.Message);
                                bFinishedWithNoErrors = false;
                            }
                            // The JSON is stored under m_PrefsKey only after every image was
                            // written, so a failed write leaves the previously stored JSON in
                            // place.
                            if (bFinishedWithNoErrors == true)
                            {
                                string json = m_JsonRequest.GetJson();
                                PlayerPrefs.SetString(m_PrefsKey, json);
                                PlayerPrefs.Save();
                                Debug.Log("FINISHED " + this + " " + m_PrefsKey);
                                DownloadedSuccessfull();
                            }
                            // Stop runs whether or not saving succeeded, so a failed save is not
                            // retried here.
                            Stop();
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            // Any unexpected exception also resets both requests.
            Stop();
        }
    }

    protected void Stop()
    {
        m_JsonRequest = null;
        m_PngRequests = null;
    }

    /// <summary>
    /// m_PngRequests must already be a list, and Request starts the download before the request is
    /// tracked.
    /// </summary>
    protected void AddPngRequest(string url, string name)
    {
        PngRequest pRequest = new PngRequest(url, name);
        Request(pRequest);
        m_PngRequests.Add(pRequest);
    }

    protected virtual void RequestPngs(T objects)
    {
        Debug.Log("Json no requests for pngs" + this);
        m_JsonRequest = null;
    }

    protected virtual void DownloadedSuccessfull()
    {
    }

    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // Path and name are joined with no separator, so the path must end with one: "ads/" plus
        // "icon.png" gives "ads/icon.png".
        File.WriteAllBytes(path + name, bytes);
    }

    protected virtual string GetPersistentPath()
    {
        return string.Empty;
    }
}
