/*
 * Drives a cross-promotion dialog. A single persistent instance loads the main banner image, its
 * icon and one icon per listed app from the persistent path. It builds one banner per app from a
 * template and wires the store, rate, website, video and newsletter buttons. Every outbound action
 * goes through KidLock: a delegate is registered first and then InitLock is called, so a URL opens
 * or an e-mail is sent only once access is granted. Until Setup succeeds, m_AppsLoaded stays false
 * and OpenStore covers the dialog with a preloader.
 */
using System;
using System.Collections;
using MailChimp;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using YoutubeLight;

public class MoreAppsIOS : MoreAppsBase
{
	/// <summary>
	/// Keeps one instance across scenes. A second copy destroys its own object before touching any
	/// shared state, so listeners are not added twice. The base Awake runs only after the instance
	/// is claimed. The child paths Camera and UI/Panel, and a Back button under the panel, must
	/// exist.
	/// </summary>
	protected override void Awake()
	{
		if (m_Instance != null && m_Instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		MoreAppsIOS.m_Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		base.Awake();
		this.m_Camera = base.transform.Find("Camera").GetComponent<Camera>();
		this.m_Dialog = base.transform.Find("UI/Panel").GetComponent<RectTransform>();
		this.m_Dialog.transform.Find("Back").GetComponent<Button>().onClick.AddListener(delegate
		{
			this.ShowDialog(false);
		});
		this.m_SubscribeButton.onClick.AddListener(new UnityAction(this.Subscribe));
		this.resolver = base.gameObject.AddComponent<RequestResolver>();
	}

	/// <summary>
	/// Loads every image before building anything. A missing main image or any missing app icon
	/// returns early, leaving the UI untouched and m_AppsLoaded false. A missing main icon alone
	/// does not stop it, though SetupMainButton then skips the main banner. Icons are looked up as
	/// the app's Name plus .png, so an app named Puzzle needs Puzzle.png in the persistent path.
	/// </summary>
	protected override void Setup()
	{
		string persistentPath = base.GetPersistentPath();
		Texture2D mainImage = base.LoadPersistentImage(persistentPath + "Main.png");
		Texture2D mainIcon = base.LoadPersistentImage(persistentPath + "MainIcon.png");
		Texture2D[] appIcons = new Texture2D[this.m_MoreAppsInfo.AppList.Length];
		bool allIconsLoaded = true;
		for (int i = 0; i < this.m_MoreAppsInfo.AppList.Length; i++)
		{
			appIcons[i] = base.LoadPersistentImage(persistentPath + this.m_MoreAppsInfo.AppList[i].Name + ".png");
			allIconsLoaded = (allIconsLoaded && appIcons[i] != null);
		}
		if (!(mainImage != null) || !allIconsLoaded)
		{
			return;
		}
		this.SetupMainButton(mainImage, mainIcon);
		for (int j = 0; j < this.m_MoreAppsInfo.AppList.Length; j++)
		{
			this.SetupButton(j, appIcons[j]);
		}
		this.m_RateButton.onClick.AddListener(delegate
		{
			this.RateApp(this.m_MoreAppsInfo.RateUrl);
		});
		this.m_WebsiteButton.onClick.AddListener(new UnityAction(this.OpenWebsite));
		base.StartCoroutine(this.SetupTextAndScrollRect());
		Debug.Log("Load OK " + this);
		this.m_AppsLoaded = true;
	}

	/// <summary>
	/// The dialog slides in at once and does not wait for loading; the preloader covers it until
	/// SetupTextAndScrollRect hides it. m_RequestedLoading is set either way. Loading starts here
	/// only if remote config values have already arrived.
	/// </summary>
	public void OpenStore()
	{
		if (!this.m_AppsLoaded)
		{
			this.m_Preloader.SetActive(true);
			this.m_RequestedLoading = true;
			if (this.m_ReceivedRemoteConfigValues)
			{
				this.StartLoading();
			}
		}
		this.ShowDialog(true);
		this.HideSubscribeCallbackText();
	}

	/// <summary>
	/// The slide distance scales with the aspect ratio: at 1920x1080 it is 700 * 1920 / 1080 ≈ 1244
	/// units to the right. Opening activates the panel and camera first, then tweens from that
	/// offset to zero. Closing tweens back out and deactivates both only in onFinished, so the
	/// panel stays visible while it moves. Each call replaces onFinished, so an open issued during
	/// a close stops that close from hiding anything.
	/// </summary>
	public void ShowDialog(bool value)
	{
		this.m_IsOpened = value;
		TweenAnchorPosition tweenAnchorPosition = this.m_Dialog.GetComponent<TweenAnchorPosition>();
		if (value)
		{
			tweenAnchorPosition.gameObject.SetActive(true);
			this.m_Camera.enabled = true;
		}
		float slideDistance = 700f * Screen.width / Screen.height;
		tweenAnchorPosition.from = ((!value) ? Vector3.zero : new Vector3(slideDistance, 0f, 0f));
		tweenAnchorPosition.to = ((!value) ? new Vector3(slideDistance, 0f, 0f) : Vector3.zero);
		tweenAnchorPosition.onFinished = delegate()
		{
			if (!value)
			{
				tweenAnchorPosition.gameObject.SetActive(false);
				this.m_Camera.enabled = false;
			}
		};
		tweenAnchorPosition.Reset();
		tweenAnchorPosition.enabled = true;
	}

	/// <summary>
	/// Waits one second after the banners are created, then sizes the grid from the last banner.
	/// The grid height is that banner's depth plus 165 and 40, so a last banner at y = -1000 gives
	/// 1205. The footer is placed directly below the grid. The scroll content extends a further 215
	/// + 200 units past the footer's top.
	/// </summary>
	private IEnumerator SetupTextAndScrollRect()
	{
		yield return new WaitForSeconds(1f);
		RectTransform lastRect = this.m_BannerParent.GetChild(this.m_BannerParent.childCount - 1).GetComponent<RectTransform>();
		float size = lastRect.anchoredPosition.y * -1f + 165f + 40f;
		RectTransform grid = this.m_BannerParent.GetComponent<RectTransform>();
		grid.sizeDelta = new Vector2(grid.sizeDelta.x, size);
		this.m_Footer.anchoredPosition = new Vector2(0f, grid.anchoredPosition.y - size);
		this.m_ScrollContent.sizeDelta = new Vector2(this.m_ScrollContent.sizeDelta.x, grid.anchoredPosition.y * -1f + size + 215f + 200f);
		this.m_Preloader.SetActive(false);
		yield break;
	}

	private GameObject CreateButton(string appName)
	{
		GameObject button = UnityEngine.Object.Instantiate<GameObject>(this.m_BannerReference, this.m_BannerParent.transform);
		button.name = appName;
		button.SetActive(true);
		return button;
	}

	/// <summary>
	/// The click only registers the access-granted delegate and starts the lock.
	/// Application.OpenURL runs inside that delegate, so the link opens only after the lock grants
	/// access.
	/// </summary>
	private void SetButtonEvent(Button b, string ClickUrl, string AppName)
	{
		b.onClick.AddListener(delegate()
		{
			KidLock._Instance.SetAccessGrantedDelegate(delegate()
			{
				Debug.Log(ClickUrl);
				Application.OpenURL(ClickUrl);
			});
			KidLock._Instance.InitLock();
		});
	}

	/// <summary>
	/// A null or empty id adds no listener and creates no player, leaving the button inert.
	/// Otherwise a player and a resolver are added to this object for each video, and resolution
	/// starts immediately at setup. Taps are ignored until the player reports m_Ready.
	/// </summary>
	private void SetVideoButtonEvent(Button b, string ClickUrl)
	{
		if (string.IsNullOrEmpty(ClickUrl))
		{
			return;
		}
		Debug.Log("https://youtube.com/watch?v=" + ClickUrl);
		PlayYoutubeFromDeviceMediaPlayer player = base.gameObject.AddComponent<PlayYoutubeFromDeviceMediaPlayer>();
		player.resolver = base.gameObject.AddComponent<RequestResolver>();
		player.PlayVideo("https://youtube.com/watch?v=" + ClickUrl);
		b.onClick.AddListener(delegate()
		{
			if (player.m_Ready)
			{
				base.StartCoroutine(this.OpenYoutube(player));
			}
		});
	}

	/// <summary>
	/// The one-frame yield lets the loading overlay appear before playback starts; Play's
	/// completion callback hides it again.
	/// </summary>
	private IEnumerator OpenYoutube(PlayYoutubeFromDeviceMediaPlayer player)
	{
		this.m_Loading.SetActive(true);
		yield return null;
		base.StartCoroutine(player.Play(player.m_FinalURL, delegate()
		{
			this.m_Loading.SetActive(false);
		}));
		yield break;
	}

	private void SetupMainButton(Texture2D image, Texture2D icon)
	{
		if (image == null || icon == null)
		{
			Debug.Log("null image  null icon");
			return;
		}
		this.m_MainBannerImage.sprite = Sprite.Create(image, new Rect(0f, 0f, image.width, image.height), new Vector2(0.5f, 0.5f));
		this.m_MainBannerIcon.sprite = Sprite.Create(icon, new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
		this.m_MainBannerDescription.text = this.m_MoreAppsInfo.MainBannerAppDescription;
		this.m_MainBannerName.text = this.m_MoreAppsInfo.MainBannerAppName;
		this.m_MainBannerButton.transform.Find("Text").GetComponent<Text>().text = this.m_MoreAppsInfo.ButtonText;
		this.SetButtonEvent(this.m_MainBannerButton, this.m_MoreAppsInfo.MainBannerClickUrl, this.m_MoreAppsInfo.MainBannerAppName);
		this.SetButtonEvent(this.m_MainBannerIcon.GetComponent<Button>(), this.m_MoreAppsInfo.MainBannerClickUrl, this.m_MoreAppsInfo.MainBannerAppName);
		this.SetVideoButtonEvent(this.m_MainBannerVideoButton, this.m_MoreAppsInfo.MainBannerVideoUrl);
	}

	/// <summary>
	/// Each app gets a fresh copy of the template under m_BannerParent, named after the app. The
	/// watch button is shown only for a non-empty VideoUrl, which matches SetVideoButtonEvent
	/// skipping empty ids.
	/// </summary>
	private void SetupButton(int i, Texture2D icon)
	{
		if (icon == null)
		{
			return;
		}
		MoreAppsButton appButton = this.CreateButton(this.m_MoreAppsInfo.AppList[i].Name).GetComponent<MoreAppsButton>();
		appButton.m_AppName.text = this.m_MoreAppsInfo.AppList[i].Name;
		appButton.m_Description.text = this.m_MoreAppsInfo.AppList[i].Description;
		appButton.m_Icon.sprite = Sprite.Create(icon, new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
		appButton.m_Open.transform.Find("Text").GetComponent<Text>().text = this.m_MoreAppsInfo.AppList[i].ButtonText;
		appButton.m_WatchVideo.gameObject.SetActive(this.m_MoreAppsInfo.AppList[i].VideoUrl != null && this.m_MoreAppsInfo.AppList[i].VideoUrl != string.Empty);
		this.SetButtonEvent(appButton.m_Open, this.m_MoreAppsInfo.AppList[i].ClickUrl, this.m_MoreAppsInfo.AppList[i].Name);
		this.SetButtonEvent(appButton.m_Icon.GetComponent<Button>(), this.m_MoreAppsInfo.AppList[i].ClickUrl, this.m_MoreAppsInfo.AppList[i].Name);
		this.SetVideoButtonEvent(appButton.m_WatchVideo, this.m_MoreAppsInfo.AppList[i].VideoUrl);
	}

	/// <summary>
	/// The address is validated only after access is granted, not on the tap itself. A malformed
	/// address shows TextBadEmail; a valid one shows TextSending until SubscribeFinished replaces
	/// it.
	/// </summary>
	private void Subscribe()
	{
		KidLock._Instance.SetAccessGrantedDelegate(delegate()
		{
			this.HideSubscribeCallbackText();
			if (!this.m_MailChimp.IsEmail(this.m_MailInput.text))
			{
				this.m_SubscribeButton.transform.Find("TextBadEmail").gameObject.SetActive(true);
			}
			else
			{
				this.m_MailChimp.AddEmail(this.m_MailInput.text, new MailchimpPluginBase.Callback(this.SubscribeFinished));
				this.m_SubscribeButton.transform.Find("TextSending").gameObject.SetActive(true);
			}
		});
		KidLock._Instance.InitLock();
	}

	private void RateApp(string url)
	{
		KidLock._Instance.SetAccessGrantedDelegate(delegate()
		{
			Application.OpenURL(url);
		});
		KidLock._Instance.InitLock();
	}

	private void OpenWebsite()
	{
		KidLock._Instance.SetAccessGrantedDelegate(delegate()
		{
			Application.OpenURL("https://www.studio.example/");
		});
		KidLock._Instance.InitLock();
	}

	/// <summary>
	/// Runs as the MailChimp callback. Hiding all status texts first means at most one of them is
	/// shown.
	/// </summary>
	private void SubscribeFinished(bool value)
	{
		this.HideSubscribeCallbackText();
		if (value)
		{
			this.m_SubscribeButton.transform.Find("TextDone").gameObject.SetActive(true);
		}
		else
		{
			this.m_SubscribeButton.transform.Find("TextSubscribed").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Empty override: a failed request changes no state here.
	/// </summary>
	protected override void CompletionFailed(ServerRequest request)
	{
	}

	/// <summary>
	/// Walks the enum from NoInternet through Done and hides the child named Text plus each value's
	/// name. Every value in that range needs such a child under the subscribe button; otherwise
	/// Find returns null and the call throws.
	/// </summary>
	private void HideSubscribeCallbackText()
	{
		for (SubscribeState subscribeState = SubscribeState.NoInternet; subscribeState <= SubscribeState.Done; subscribeState++)
		{
			this.m_SubscribeButton.transform.Find("Text" + subscribeState.ToString()).gameObject.SetActive(false);
		}
	}

	public static MoreAppsIOS m_Instance;

	public MailchimpPlugin m_MailChimp;

	[SerializeField]
	private GameObject m_Preloader;

	[SerializeField]
	private Image m_MainBannerImage;

	[SerializeField]
	private Image m_MainBannerIcon;

	[SerializeField]
	private Text m_MainBannerName;

	[SerializeField]
	private Text m_MainBannerDescription;

	[SerializeField]
	private Button m_MainBannerButton;

	[SerializeField]
	private Button m_MainBannerVideoButton;

	[SerializeField]
	private GameObject m_BannerReference;

	[SerializeField]
	private Transform m_BannerParent;

	[SerializeField]
	private RectTransform m_Footer;

	[SerializeField]
	private RectTransform m_ScrollContent;

	[SerializeField]
	private InputField m_MailInput;

	[SerializeField]
	private Button m_SubscribeButton;

	[SerializeField]
	private Button m_RateButton;

	[SerializeField]
	private Button m_WebsiteButton;

	[SerializeField]
	private GameObject m_Loading;

	private RequestResolver resolver;

	private RectTransform m_Dialog;

	private Camera m_Camera;

	private bool m_UseLocal;

	private bool m_RequestedLoading;

	public bool m_IsOpened;

	private bool m_AppsLoaded;

	private static UnlockDelegate lk;
}
