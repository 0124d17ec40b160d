/*
 * Builds a panel of promoted apps from a JSON list fetched by POST, caching the JSON in
 * PlayerPrefs and the images on disk in a folder per remote-config version. When remote config
 * data arrives, Init compares the remote SIDE_BANNER_VERSION with the cached one. On a match with
 * stored JSON it rebuilds from disk; otherwise it downloads the list, icons and screenshots, then
 * saves the JSON and version. CreateBanner turns each complete BannerComponents entry into a UI
 * card, and m_IsCreated marks the end of loading. ShowBanners sizes the grid and starts a
 * five-second screenshot cycle, and HideBanners stops it and restores the camera and buttons.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.IO;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using Firebase.RemoteConfig;

public class SideBanner : MonoBehaviour
{
    private string m_SideBannerInfoURL = "https://sidebanner.example/SideAdds";

    [HideInInspector]
    public List<BannerComponents> m_Components = new List<BannerComponents>();
    [HideInInspector]
    public bool m_IsCreated = false;

    public AppInfo m_Info;
    public GameObject m_BannerReference;
    
    /// <summary>
    /// Looked up by name on every access, not cached.
    /// </summary>
    private Transform m_Layout { get { return transform.Find("Layout"); } }

    private BannerInfo[] m_BannerInfo;

    public virtual void ShowBanners()
    {        
        SetupGrid();

        m_TweenCoroutine = StartCoroutine(TweenImages());
    }

    public virtual void HideBanners()
    {        
        if (m_TweenCoroutine != null)
            StopCoroutine(m_TweenCoroutine);

        App._Instance.m_Camera.m_EnabledMovement = true;

        // The character-selection button is enabled when either IsFloorLocked call returns false,
        // the one for the current floor or the one for "unlock_all_floors".
        var lockBar = !IAP.m_Instance.IsFloorLocked(App._Instance.m_Camera.m_CurrentFloor) 
                    || !IAP.m_Instance.IsFloorLocked("unlock_all_floors");

        App._Instance.m_CharSelectionR.EnableButton(lockBar);
        App._Instance.EnableElevatorButton(true);
    }

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so later fetches do not call into a
        // destroyed banner.
        InitRemoteConfigBase.m_OnDataFetched += Init;
    }

    void OnDestroy()
    {
        InitRemoteConfigBase.m_OnDataFetched -= Init;
    }

    private void Init(bool newRemoteConfigValues)
    {
        // A version never stored reads as "0", so it matches only when the remote value is also
        // "0".
        StartCoroutine(StartLoadingBanners(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.SIDE_BANNER_VERSION).StringValue == GetCachedVersion()));
    }

    private Coroutine m_TweenCoroutine;
    public string m_JSONData;

    IEnumerator StartLoadingBanners(bool useLocal)
    {
        // The local path needs both a version match and non-empty stored JSON; otherwise
        // everything is downloaded again.
        if (useLocal && GetJSON() != string.Empty)
        {
            LoadLocalBanner();
        }
        else
        {
            yield return StartCoroutine(DownloadBanner());
        }

        // m_IsCreated is set even when no banner was built; SideBannerButton then works from
        // whatever m_Components holds.
        yield return null;

        m_IsCreated = true;
    }
    
    IEnumerator DownloadBanner()
    {
        yield return StartCoroutine(DownloadJSON(m_SideBannerInfoURL));

        // m_BannerInfo stays unset when the request reports an error; then nothing is saved, so
        // the cached version still differs and the next fetch downloads again.
        if (m_BannerInfo != null)
        {
            for (int i = 0; i < m_BannerInfo.Length; i++)
            {
                var bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
                m_Components.Add(bc);

                // Images download one after another; each screenshot's file name uses the current
                // screenshot count, so successful downloads are stored as AppName0, AppName1 and
                // so on.
                yield return StartCoroutine(DownloadAndSaveImage(m_BannerInfo[i].IconURL, bc, true));

                for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
                {
                    yield return StartCoroutine(DownloadAndSaveImage(m_BannerInfo[i].ImageURL[appImage], bc, false));
                }

                CreateBanner(bc);
            }

            // JSON and version are stored only after every image has been handled; if this is not
            // reached, the old version stays cached and the next run downloads again.
            SaveJSON(m_JSONData);
            SetCachedVersion(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.SIDE_BANNER_VERSION).StringValue);
        }
    }

    void LoadLocalBanner()
    {
        m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(GetJSON());

        for (int i = 0; i < m_BannerInfo.Length; i++)
        {
            var bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
            m_Components.Add(bc);

            // The icon is read once, then one screenshot per listed URL. Names come from the
            // current count, so a missing file leaves the count unchanged and the next pass looks
            // for the same name.
            LoadLocalImage(bc,true);

            for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
            {
                LoadLocalImage(bc,false);
            }

            CreateBanner(bc);
        }
    }

    void CreateBanner(BannerComponents bc)
    {
        // Entries without an icon or at least one screenshot leave m_Components and get no card.
        if (bc.m_Icon == null || bc.m_ScreenShots.Count == 0)
        {
            m_Components.Remove(bc);
            return;
        }

        // Every screenshot is cut to the first one's size, and the outline adds 34 by 182; for
        // example, 540×960 gives a 574×1142 outline.
        var sizein = new Vector2(bc.m_ScreenShots[0].width, bc.m_ScreenShots[0].height);
        bc.m_Object = Instantiate(m_BannerReference, m_Layout);
        bc.m_Object.transform.Find("Outline").GetComponent<RectTransform>().sizeDelta = sizein + new Vector2(34, 182);

        for (int j = 0; j < bc.m_ScreenShots.Count; j++)
        {
            // Each screenshot gets its own child under "Mask", all starting at the centre;
            // TweenImages later slides them in and out with the TweenAnchorPosition added here.
            var token = new GameObject();
            token.transform.SetParent(bc.m_Object.transform.Find("Mask"));
            token.transform.localPosition = Vector3.zero;
            token.transform.localScale = Vector3.one;

            var rectTransform = token.AddComponent<RectTransform>();
            rectTransform.sizeDelta = sizein;

            var image = token.AddComponent<Image>();
            image.sprite = Sprite.Create(bc.m_ScreenShots[j], new Rect(0, 0, sizein.x, sizein.y), new Vector2(0.5f, 0.5f));
            image.SetNativeSize();

            var tween = token.AddComponent<TweenAnchorPosition>();
            tween.duration = 0.7f;
            tween.method = UITweener.Method.EaseOut;

            bc.m_Tweens.Add(tween);
        }

        bc.m_Object.transform.Find("Outline/AppName").GetComponent<Text>().text = bc.m_AppName;
        var icon = bc.m_Object.transform.Find("Outline/Icon").GetComponent<Image>();
        icon.sprite = Sprite.Create(bc.m_Icon, new Rect(0, 0, bc.m_Icon.width, bc.m_Icon.height), new Vector2(0.5f, 0.5f));
        icon.SetNativeSize();

        // The lambda captures this bc, so each button opens its own app's link.
        bc.m_Object.transform.Find("Outline/Button").GetComponent<Button>().onClick.AddListener(() => OpenStore(bc.m_AppName, bc.m_Applink));
    }

    void OpenStore(string appName, string url)
    {
        // The URL opens only inside KidLock's access-granted delegate, which is set before
        // InitLock is called.
        KidLock._Instance.SetAccessGrantedDelegate(() =>
        {                        
            Application.OpenURL(url);
        });

        KidLock._Instance.InitLock();     
    }

    void SetupGrid()
    {
        var value = GetComponent<RectTransform>().sizeDelta.y;
        // Width becomes height × screen aspect, clamped to 0–1920; for example, height 600 on a
        // 2400×1080 screen gives about 1333.
        GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Clamp(value * 1 * Screen.width / Screen.height, 0, 1920), value);

        for (int i = 0; i < m_Components.Count; i++)
        {
            m_Components[i].m_Object.SetActive(true);
        }

        // Cell size comes from the first entry's first screenshot plus the same 34×182 padding as
        // the card outline.
        var size = new Vector2(m_Components[0].m_ScreenShots[0].width, m_Components[0].m_ScreenShots[0].height);
        m_Layout.GetComponent<GridLayoutGroup>().cellSize = size + new Vector2(34, 182);
    }

    IEnumerator TweenImages()
    {
        for (; ; )
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                // Cards with fewer than two screenshots stay still.
                var size = m_Components[i].m_ScreenShots.Count;

                if (size < 2)
                    continue;

                // The current screenshot slides from 0 to one screenshot width left while the
                // next, chosen by wrapping the index with modulo, slides in from the right; with 3
                // tweens the index runs 0, 1, 2, 0.
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = Vector3.zero;
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = new Vector3(-m_Components[0].m_ScreenShots[0].width, 0, 0);
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);

                m_Components[i].m_TweenIndex = (m_Components[i].m_TweenIndex + 1) % m_Components[i].m_Tweens.Count;

                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = new Vector3(m_Components[0].m_ScreenShots[0].width, 0, 0);
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = Vector3.zero;
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);
            }

            // Loops until HideBanners stops the coroutine.
            yield return new WaitForSeconds(5);
        }
    }
        
    IEnumerator DownloadJSON(string url)
    {
        var form = new WWWForm();
        // m_Info is sent as JSON in the "text" form field; passing a WWWForm makes the request a
        // POST.
        form.AddField("text", JsonUtility.ToJson(m_Info));

        var request = new WWW(url, form);
        yield return request;

        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.Log(request.error);
        }
        else
        {
            // The raw text is kept so DownloadBanner can store exactly what was received.
            m_JSONData = request.text;   
            m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(request.text);
        }

        request.Dispose();
        yield break;
    }

    IEnumerator DownloadAndSaveImage(string url, BannerComponents bc, bool icon)
    {        
        var www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // Stored under persistentDataPath/SideBanner/<remote version>/ as AppName.png for the
            // icon or AppName plus the current screenshot count, the same scheme LoadLocalImage
            // reads back using the cached version.
            SaveFile(Application.persistentDataPath + "/SideBanner/" + FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.SIDE_BANNER_VERSION).StringValue + "/",
                www.bytes, (icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count) + ".png");
            // Texture copy with the download's size and format and no mipmaps.
            var texture = new Texture2D(www.texture.width, www.texture.height, www.texture.format, false);
            www.LoadImageIntoTexture(texture);
            texture.EncodeToPNG();
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
                        
            texture.Apply();
            if (icon)
            {
                bc.m_Icon = texture;
            }
            else
            {
                bc.m_ScreenShots.Add(texture);
            }
        }

        www.Dispose();
        yield break;
    }

    void LoadLocalImage(BannerComponents bc, bool icon)
    {
        var saveName = icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count;
        // The 2×2 size is only a start; LoadImage replaces size and format with the file's.
        Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        string filePath = Application.persistentDataPath + "/SideBanner/" + GetCachedVersion() + "/" + saveName + ".png";

        if (File.Exists(filePath))
        {
            texture.LoadImage(File.ReadAllBytes(filePath));
            texture.EncodeToPNG();
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.Apply();

            if (icon)
                bc.m_Icon = texture;
            else
                bc.m_ScreenShots.Add(texture);
        }
    }
    
    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        File.WriteAllBytes(path + name, bytes);
    }

    void SaveJSON(string value)
    {
        // "SideBannerInfo" holds the cached list and "SideBannerVersion" the version its images
        // were stored under.
        PlayerPrefs.SetString("SideBannerInfo", value);
    }

    string GetJSON()
    {
        if (PlayerPrefs.HasKey("SideBannerInfo"))
            return PlayerPrefs.GetString("SideBannerInfo");
        else
            return string.Empty;
    }

    string GetCachedVersion()
    {
        if (PlayerPrefs.HasKey("SideBannerVersion"))
            return PlayerPrefs.GetString("SideBannerVersion");
        else
            return "0";
    }

    void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("SideBannerVersion", version);
    }
}
