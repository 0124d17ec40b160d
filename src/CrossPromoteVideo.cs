/*
 * Shows cross-promotion videos for other apps, each followed by a store banner for the same app.
 * Setup builds one VideoComponents entry per server entry from cached icon and background images,
 * and it marks ads ready only when every image loaded. Play streams the video at the current
 * persisted index. When the video ends, ShowBanner fills the panel for that index, the panel
 * appears, and the index advances with wraparound so the next call promotes the next app. Both
 * banner buttons hide the panel and run the finish callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using YoutubeLight;

public class CrossPromoteVideo : CrossPromoteVideoBase
{
	/// <summary>
	/// Singleton kept across scene loads; Awake destroys any later copy.
	/// </summary>
	public static CrossPromoteVideo	m_Instance = null;
	private RequestResolver resolver;

	private GameObject			m_Panel;
	private System.Action		m_CancelAction;
	private System.Action		m_FinishAction;

	public List<VideoComponents>	m_Components = new List<VideoComponents>();
	public string 					m_JSONData;

	public void SetFinishAction(System.Action action) {
		m_FinishAction = action;
	}

	public void SetCancelAction(System.Action action) {
		m_CancelAction = action;
	}

	public void Play()
	{
		// Each call adds a new player and resolver component to this object; both go when its video ends.
		PlayYoutubeFromDeviceMediaPlayer _videoPlayer = base.gameObject.AddComponent<PlayYoutubeFromDeviceMediaPlayer>();
		_videoPlayer.m_ControlMode = FullScreenMovieControlMode.Hidden; //  DO NOT CHANGE THIS, NO CANCELING :)
		_videoPlayer.resolver = base.gameObject.AddComponent<RequestResolver>();
		_videoPlayer.PlayVideo("https://youtube.com/watch?v=" + m_CrossPromoteInfo.Array[m_CrossPromoAdIndex].VideoUrl);

		StartCoroutine(LoadAndPlayYoutube(_videoPlayer));
	}

	/// <summary>
	/// Index must be valid for m_Components, which Setup fills in the same order as the server
	/// array.
	/// </summary>
	public void ShowBanner(int index)
	{
		if (m_Components[index].m_Icon != null)
		{
			// The sprite covers the whole texture with a centered pivot; a null texture keeps the
			// previous sprite.
			m_Panel.transform.Find("Right/AppIcon").GetComponent<Image>().sprite = Sprite.Create(m_Components[index].m_Icon, new Rect(0, 0, m_Components[index].m_Icon.width, m_Components[index].m_Icon.height), new Vector2(0.5f,0.5f));
		}
		if (m_Components[index].m_Background != null)
		{
			m_Panel.transform.Find("Left/Image").GetComponent<Image>().sprite = Sprite.Create(m_Components[index].m_Background, new Rect(0, 0, m_Components[index].m_Background.width, m_Components[index].m_Background.height), new Vector2(0.5f, 0.5f));
		}
		m_Panel.transform.Find("Right/AppName").GetComponent<Text>().text = m_Components[index].m_AppName;
		// Listeners are cleared first so repeated banners don't stack handlers; the lambda
		// captures index so the store opened matches the app shown.
		m_Panel.transform.Find("Right/ButtonDownload").GetComponent<Button>().onClick.RemoveAllListeners();
		m_Panel.transform.Find("Right/ButtonDownload").GetComponent<Button>().onClick.AddListener(() => ButtonOpenStore(index));
		m_Panel.transform.Find("Right/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_Panel.transform.Find("Right/ButtonClose").GetComponent<Button>().onClick.AddListener(ButtonCloseAd);
	}

	protected override void Awake()
	{
		// Duplicates skip base.Awake, so they never subscribe to remote config.
		if (m_Instance != null && m_Instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);

			base.Awake();

			m_Panel = transform.Find("Panel").gameObject;
		}
	}

	protected override void Init(bool newRemoteConfigValues)
	{
		base.Init(newRemoteConfigValues);
		resolver = base.gameObject.AddComponent<RequestResolver>();
	}

	protected override void Setup()
	{
		string folder = GetPersistentPath();
		var icons = new List<Texture2D>();
		var background = new List<Texture2D>();
		bool success = true;
		foreach (var jsonObj in m_CrossPromoteInfo.Array)
		{
			var icon = LoadPersistentImage(folder + jsonObj.AppName + "Icon.png");
			icons.Add(icon);
			// success stays true only if every icon and background loaded; one missing image
			// leaves the old components and m_AdsReady untouched.
			success = success && (icon != null);

			var backgroundImg = LoadPersistentImage(folder + jsonObj.AppName + "Background.png");
			background.Add(backgroundImg);
			success = success && (backgroundImg != null);
		}

		if (success)
		{
			m_Components.Clear();
			// Index i of m_Components matches index i of the server array, which ShowBanner and
			// ButtonOpenStore rely on.
			for (int i = 0; i < m_CrossPromoteInfo.Array.Length; i++)
			{
				VideoComponents component = new VideoComponents(m_CrossPromoteInfo.Array[i].AppName, m_CrossPromoteInfo.Array[i].DownloadUrl, m_CrossPromoteInfo.Array[i].VideoUrl);
				component.m_Icon = icons[i];
				component.m_Background = background[i];
				m_Components.Add(component);
			}
			// A saved index past the end of a shorter list starts the rotation again.
			if (m_CrossPromoAdIndex >= m_Components.Count) m_CrossPromoAdIndex = 0;

			m_AdsReady = true;

			Debug.Log("LOAD OK " + this);
		}
	}

	private void ButtonOpenStore(int index)
	{
		Application.OpenURL(m_CrossPromoteInfo.Array[index].DownloadUrl);
		m_Panel.SetActive(false);
		if (m_FinishAction != null)
			m_FinishAction();
	}

	private void ButtonCloseAd()
	{
		m_Panel.SetActive(false);
		if (m_FinishAction != null)
			m_FinishAction();
	}

	IEnumerator PlayVideo(string url)
	{
		yield return Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);

		ShowBanner(m_CrossPromoAdIndex);
		m_Panel.SetActive(true);

		Debug.Log("increment from PlayVideo");
		// Wraps the persisted index; with three apps, index 2 becomes 3 and then 0.
		m_CrossPromoAdIndex++;
		m_CrossPromoAdIndex %= m_CrossPromoteInfo.Array.Length;
	}

	IEnumerator LoadAndPlayYoutube(PlayYoutubeFromDeviceMediaPlayer player)
	{
		// Polls once per frame until the player reports its final URL is ready.
		while (!player.m_Ready)
		{
			yield return null;
		}

		StartCoroutine(player.Play(player.m_FinalURL, () =>
		{
			// Runs as the player's completion callback, so the banner appears only after the video
			// ends.
			ShowBanner(m_CrossPromoAdIndex);
			m_Panel.SetActive(true);
			Debug.Log("increment from LoadAndPlayYoutube");
			m_CrossPromoAdIndex++;
			m_CrossPromoAdIndex %= m_CrossPromoteInfo.Array.Length;
			Destroy(player.resolver);
			Destroy(player);
		}));

		yield return null;
	}

	public void DecryptionFinished(string url)
	{
		// Plays the URL in the device's full-screen player, then shows the banner and advances the
		// index the same way the YouTube path does.
		StartCoroutine(PlayVideo(url));
	}
}
