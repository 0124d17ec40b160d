/*
 * Drives a parent-gated info panel. On Start it finds its UI elements by path under itself, wires
 * up the buttons and mail form, loads the localised JSON text, fills the labels, and then arms the
 * entry button. Opening always goes through KidLock; ShowDialog slides the panel in or out and
 * enables the camera only while the panel is shown. The subscribe form shows one status label at a
 * time, chosen from its network check, its email check and the mail plugin's callback.
 */
using MailChimp;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GrownUps : MonoBehaviour
{
	public bool m_Opened;

	public GameObject m_Button;

	public TextAsset m_JsonData;

	public TextAsset m_JsonDataFree;

	public MailchimpPlugin m_MailChimp;

	private string m_DataUrl = "https://www.vendor.example/moreapps/shop_GrownUp_update20180206.json";

	private string m_DataUrlFree = "https://www.vendor.example/moreapps/shop_GrownUp_Free_update20180206.json";

	private string m_WebsiteLink = "https://www.vendor.example";

	private Text m_Title;

	private Text m_TextPart1;

	private Text m_TextPart2;

	private Text m_HowToPlay1;

	private Text m_HowToPlay2;

	private Text m_HowToPlay3;

	private Text m_HowToPlay4;

	private Text m_Footer;

	private Text m_Instructions;

	private Camera m_Camera;

	private RectTransform m_Panel;

	private RectTransform m_SlideContent;

	private Button m_InstagramButton;

	private Button m_FaceBookButton;

	private Button m_BackButton;

	private Button m_SubscribeButton;

	private InputField m_MailInput;

	private Button m_FooterButton;

	/// <summary>
	/// Set in Start to the most recent instance.
	/// </summary>
	public static GrownUps m_Instance;

	private GrownUpData m_GrownUpInfo;

	private bool m_FaceBookPressed;

	private bool m_InstagramPressed;

	private bool m_SubscribePressed;

	public bool m_Amazon;

	public bool m_IsFree;

	private string m_FaceBookLink
	{
		get
		{
			return "https://www.vendor.example/facebook";
		}
	}

	private string m_InstagramLink
	{
		get
		{
			return "https://www.vendor.example/instagram";
		}
	}

	private IEnumerator Start()
	{
		m_Instance = this;
		m_Camera = transform.Find("Camera").GetComponent<Camera>();
		m_Panel = transform.Find("UI/Panel").GetComponent<RectTransform>();
		m_SlideContent = m_Panel.Find("Scroll View/SlideContent").GetComponent<RectTransform>();
		m_Title = m_Panel.Find("Title").GetComponent<Text>();
		m_BackButton = m_Panel.Find("Back").GetComponent<Button>();
		m_TextPart1 = m_SlideContent.Find("Text1").GetComponent<Text>();
		m_TextPart2 = m_SlideContent.Find("Text2").GetComponent<Text>();
		m_HowToPlay1 = m_SlideContent.Find("HowToPlay1/Text").GetComponent<Text>();
		m_HowToPlay2 = m_SlideContent.Find("HowToPlay2/Text").GetComponent<Text>();
		m_HowToPlay3 = m_SlideContent.Find("HowToPlay3/Text").GetComponent<Text>();
		m_HowToPlay4 = m_SlideContent.Find("HowToPlay4/Text").GetComponent<Text>();
		m_FooterButton = m_SlideContent.Find("Footer/Footer").GetComponent<Button>();
		m_Footer = m_SlideContent.Find("Footer/Text").GetComponent<Text>();
		m_Instructions = m_SlideContent.Find("Instructions").GetComponent<Text>();
		m_InstagramButton = m_SlideContent.Find("Instagram/ButtonInstagram").GetComponent<Button>();
		m_FaceBookButton = m_SlideContent.Find("Facebook/ButtonFacebook").GetComponent<Button>();
		m_FooterButton.onClick.AddListener(WebsiteOpen);
		m_BackButton.onClick.AddListener(CloseDialog);
		m_FaceBookButton.onClick.AddListener(FacebookLike);
		m_InstagramButton.onClick.AddListener(InstagramLike);
		InitMail();
		// ApplyText must wait for this coroutine, since it reads m_GrownUpInfo.
		yield return StartCoroutine(DownloadGrownUpInfo((!m_IsFree) ? m_DataUrl : m_DataUrlFree));
		ApplyText();
		ActivateGrownUpButton();
	}

	private void InitMail()
	{
		m_MailInput = m_SlideContent.Find("Subscribe/InputSubscribe").GetComponent<InputField>();
		m_SubscribeButton = m_SlideContent.Find("Subscribe/ButtonSubscribe").GetComponent<Button>();
		m_SubscribeButton.onClick.AddListener(Subscribe);
	}

	public void ActivateGrownUpButton()
	{
		// Clearing listeners first keeps repeated calls, one after each close, from stacking
		// handlers.
		m_Button.GetComponent<Button>().onClick.RemoveAllListeners();
		m_Button.GetComponent<Button>().onClick.AddListener(delegate
		{
			// The dialog opens only after KidLock reports access granted.
			KidLock._Instance.SetAccessGrantedDelegate(delegate
			{
				ShowDialog(true);
			});
			KidLock._Instance.InitLock();
		});
	}

	private void Update()
	{
		if (m_Opened && Input.GetKeyDown(KeyCode.Escape))
		{
			CloseDialog();
		}
	}

	public void CloseDialog()
	{
		ShowDialog(false);
	}

	public void SaveDialogOpen()
	{
		KidLock._Instance.SetAccessGrantedDelegate(delegate
		{
			ShowDialog(true);
			EnableIntroButtons(false);
		});
		KidLock._Instance.InitLock();
	}

	private void ResetFirebseEvents()
	{
		m_InstagramPressed = false;
		m_FaceBookPressed = false;
		m_SubscribePressed = false;
	}

	private void EnableIntroButtons(bool value)
	{
	}

	public void ShowDialog(bool value)
	{
		m_Opened = value;
		if (value)
		{
			ResetFirebseEvents();
		}
		else
		{
			EnableIntroButtons(true);
		}
		TweenAnchorPosition panelTween = m_Panel.GetComponent<TweenAnchorPosition>();
		if (value)
		{
			m_Camera.enabled = true;
			panelTween.gameObject.SetActive(true);
		}
		// The slide distance scales with aspect ratio: at 1920x1080 it is 700 * 1920 / 1080, about
		// 1244 units.
		float slideDistance = 700f * Screen.width / Screen.height;
		panelTween.from = ((!value) ? Vector3.zero : new Vector3(slideDistance, 0f, 0f));
		panelTween.to = ((!value) ? new Vector3(slideDistance, 0f, 0f) : Vector3.zero);
		// On closing, the camera and panel are disabled only after the slide ends, so the exit
		// animation stays visible.
		panelTween.onFinished = delegate
		{
			if (!value)
			{
				m_Camera.enabled = false;
				panelTween.gameObject.SetActive(false);
				ActivateGrownUpButton();
			}
		};
		// Reset restarts the tween from its new from value, even if a previous slide was still
		// running.
		panelTween.Reset();
		panelTween.enabled = true;
		if (value)
		{
			// The delay lets the layout settle before the content heights are summed.
			Invoke("ResizeScroll", 0.5f);
		}
		HideSubscribeCallbackText();
	}

	/// <summary>
	/// Waits one frame, then parses the bundled TextAsset that m_IsFree selects.
	/// </summary>
	private IEnumerator DownloadGrownUpInfo(string url)
	{
		yield return null;
		m_GrownUpInfo = JsonUtility.FromJson<GrownUpData>(((!m_IsFree) ? m_JsonData : m_JsonDataFree).text);
	}

	private void ApplyText()
	{
		// GetLanguegeType returns "en", so the "en" entry is used; if the match has no Content,
		// the first entry is used instead.
		GrownUpLanguage grownUpLanguage = m_GrownUpInfo.GrownUpStuff.FirstOrDefault((GrownUpLanguage x) => x.Language == GetLanguegeType());
		if (grownUpLanguage.Content == null)
		{
			grownUpLanguage = m_GrownUpInfo.GrownUpStuff.First();
		}
		m_Title.text = grownUpLanguage.Title;
		m_TextPart1.text = grownUpLanguage.Content;
		m_TextPart2.text = grownUpLanguage.Content2;
		m_HowToPlay1.text = grownUpLanguage.HowToPlay1;
		m_HowToPlay2.text = grownUpLanguage.HowToPlay2;
		m_HowToPlay3.text = grownUpLanguage.HowToPlay3;
		m_HowToPlay4.text = grownUpLanguage.HowToPlay4;
		m_Footer.text = grownUpLanguage.Footer;
		m_Instructions.text = grownUpLanguage.Instructions;
		Invoke("ResizeScroll", 0.5f);
	}

	/// <summary>
	/// Sets the scroll content's height to the sum of its direct children's heights and keeps its
	/// width.
	/// </summary>
	private void ResizeScroll()
	{
		float contentHeight = 0f;
		foreach (Transform child in m_SlideContent.transform)
		{
			contentHeight += child.GetComponent<RectTransform>().rect.height;
		}
		m_SlideContent.sizeDelta = new Vector2(m_SlideContent.sizeDelta.x, contentHeight);
	}

	private void FacebookLike()
	{
		m_FaceBookPressed = true;
		Application.OpenURL(m_FaceBookLink);
	}

	private void WebsiteOpen()
	{
		Application.OpenURL(m_WebsiteLink);
	}

	private void InstagramLike()
	{
		m_InstagramPressed = true;
		Application.OpenURL(m_InstagramLink);
	}

	private string GetLanguegeType()
	{
		return "en";
	}

	/// <summary>
	/// Only one status label is shown: no internet and a bad email are checked before sending, and
	/// the "sending" label is replaced when SubscribeCallback runs.
	/// </summary>
	private void Subscribe()
	{
		HideSubscribeCallbackText();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			m_SubscribeButton.transform.Find("TextNoInternet").gameObject.SetActive(true);
		}
		else if (!m_MailChimp.IsEmail(m_MailInput.text))
		{
			m_SubscribeButton.transform.Find("TextBadEmail").gameObject.SetActive(true);
		}
		else
		{
			m_MailChimp.AddEmail(m_MailInput.text, SubscribeCallback);
			m_SubscribeButton.transform.Find("TextSending").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the sending label, then shows one of two status labels according to the flag.
	/// </summary>
	private void SubscribeCallback(bool error)
	{
		HideSubscribeCallbackText();
		if (!error)
		{
			m_SubscribeButton.transform.Find("TextSubscribed").gameObject.SetActive(true);
		}
		else
		{
			m_SubscribePressed = true;
			m_SubscribeButton.transform.Find("TextDone").gameObject.SetActive(true);
		}
	}

	private void HideSubscribeCallbackText()
	{
		// Each SubscribeState value from NoInternet through Done needs a child named "Text" plus
		// its name under the subscribe button.
		for (SubscribeState subscribeState = SubscribeState.NoInternet; subscribeState <= SubscribeState.Done; subscribeState = subscribeState + 1)
		{
			m_SubscribeButton.transform.Find("Text" + subscribeState.ToString()).gameObject.SetActive(false);
		}
	}
}
