/*
 * Shows a server-configured banner built from a downloaded PushBanner.png. ShowBanner may run
 * before or after the image loads: if the image is loaded, the banner shows at once, and the
 * request is always recorded so Setup can show the banner when the image arrives. Layout comes
 * once from the server's anchor, position and close-button values. After the user closes the
 * banner, later show requests are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class CustomPushNotificationOpen : PushNotificationsBase
{
	public static CustomPushNotificationOpen	m_Instance;

	[SerializeField]
	private RectTransform						m_Banner;

	private bool								m_FullLoaded;
	private bool								m_Initialized;
	private bool								m_ReceivedNotification;
	private bool                                m_OpenWhenReady;
	private bool								m_Closed;
	private Texture2D				            m_BannerImage;

	protected override void Awake()
	{
		base.Awake();
		m_Instance = this;
	}

	protected override void Init(bool newRemoteConfigValues)
	{
		base.Init(newRemoteConfigValues);
		m_ReceivedNotification = true;
		ShowBanner();
	}

	public void ShowBanner()
	{
		if (m_Closed)
		{
			return;
		}

		if (!m_ReceivedNotification)
		{
			return;
		}

		// Without the image, the request is only remembered through m_OpenWhenReady.
		if (m_FullLoaded)
		{
			InitBanner();
			m_Banner.gameObject.SetActive(true);
		}
        m_OpenWhenReady = true;
	}

	public void CloseBanner()
	{
		m_Banner.gameObject.SetActive(false);
	}

	protected override void Setup()
	{
		string folder = GetPersistentPath();
		m_BannerImage = LoadPersistentImage(folder + "PushBanner.png");

		if (m_BannerImage != null)
		{
			if (m_OpenWhenReady)
			{
				InitBanner();
				m_Banner.gameObject.SetActive(true);
			}

			m_FullLoaded = true;
			Debug.Log("LOAD OK " + this);
		}
	}

	private void InitBanner()
	{
		// Runs once, so button listeners are not added again on later shows.
		if (!m_Initialized)
		{
			// Equal min and max anchors pin the banner to a single point, and anchoredPosition
			// offsets from that point; the size is the image's pixel size.
			m_Banner.anchorMin = new Vector2(m_PushNotificationInfo.AnchorX, m_PushNotificationInfo.AnchorY);
			m_Banner.anchorMax = new Vector2(m_PushNotificationInfo.AnchorX, m_PushNotificationInfo.AnchorY);
			m_Banner.anchoredPosition = new Vector2(m_PushNotificationInfo.PosX, m_PushNotificationInfo.PosY);
			//size
			m_Banner.sizeDelta = new Vector2(m_BannerImage.width, m_BannerImage.height);
			//image
			RawImage background = m_Banner.GetComponent<RawImage>();
			Button button = m_Banner.GetComponent<Button>();
			Button closeButton = m_Banner.transform.Find("Close").GetComponent<Button>();
			RectTransform closeRect = closeButton.GetComponent<RectTransform>();

			background.texture = m_BannerImage;
			button.onClick.AddListener(() =>
			{ 
				if (!string.IsNullOrEmpty(m_PushNotificationInfo.ClickUrl))
				{
					Application.OpenURL(m_PushNotificationInfo.ClickUrl);
				}
			});
			// Setting m_Closed makes every later ShowBanner return early.
			closeButton.onClick.AddListener(() => { m_Closed = true; CloseBanner(); });
			closeRect.anchoredPosition = new Vector2(m_PushNotificationInfo.ClosePosX, m_PushNotificationInfo.ClosePosY);

			m_Initialized = true;
		}
	}
}
