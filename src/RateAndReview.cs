/*
 * Counts play time while no rating dialog is open. After the threshold, it fades in a dimming
 * overlay, scales in the first rating panel and records the showing in PlayerPrefs. Start disables
 * the component once the game is rated, after three showings, or too soon after the last showing,
 * so Update never runs in those cases. The yes button opens a store page and marks the game as
 * rated, but only after the KidLock gate grants access. Both buttons hide the panel and disable
 * the component for the rest of the session.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateAndReview : MonoBehaviour
{
    public bool m_Amazon = false;
    public bool m_IsFree = false;
    public GameObject m_Root;
    private RatePopUp m_InitRate;
    private RatePopUp m_LikedRate;
    private RatePopUp m_DislikedRate;
    private TweenTextColor m_Fader;
    public float m_TimePlayed = 0;
    public LocalizedText[] m_TranslateText;

    private string m_FeedbackURL = "http://www.studio.example/feedback/#contact";
    string m_RateIosFreeURL = "itms-apps://itunes.apple.com/app/apple-store/idAPP_ID_FREE?pt=PROVIDER_TOKEN&ct=AppCampaign&mt=8";
    string m_RateIosURL = "itms-apps://itunes.apple.com/app/apple-store/idAPP_ID?pt=PROVIDER_TOKEN&ct=AppCampaign&mt=8";
    string m_RateAndroidURL = "market://details?id=com.example.shoppinggame";
    string m_RateAmazonURL = "https://www.amazon.com/gp/mas/dl/android?p=com.example.homegame";

    /// <summary>
    /// m_TimePlayed grows by Time.deltaTime, so a lowered time scale lengthens the wait before the
    /// prompt.
    /// </summary>
    private float m_TimeWhenShowRate = 600f;
    enum RatePopUps
    {
        None,
        Init,
        Liked,
        Disliked
    }

    private RatePopUps m_ActiveDialog = RatePopUps.None;

    public void SendFeedBack()
    {
        // The delegate is stored before InitLock, so the page opens only if the gate later grants
        // access.
        KidLock._Instance.SetAccessGrantedDelegate(delegate
        {
            Application.OpenURL(m_FeedbackURL);
        });
        KidLock._Instance.InitLock();
    }

    public void OpenRatePage()
    {
        KidLock._Instance.SetAccessGrantedDelegate(delegate
        {
            if (m_Amazon)
            {
                Application.OpenURL(m_RateAmazonURL);
            }
            else
            {
                Application.OpenURL(m_RateAndroidURL);
            }
            // Rated is written only inside the granted callback, so leaving the lock without
            // passing it keeps the prompt eligible on later launches.
            SetRated();
        });
        KidLock._Instance.InitLock();
    }

    private void Start()
    {
        if (IsRated())
        {
            enabled = false;
            return;
        }

        if (!CanShowRate())
        {
            enabled = false;
            return;
        }
        // The panel and fader are found by fixed child paths under m_Root; those children must
        // exist or these lookups throw.
        m_InitRate = new RatePopUp(m_Root.transform.Find("Canvas/Rate step 1").gameObject);

        m_Fader = m_Root.transform.Find("Canvas/Fader").GetComponent<TweenTextColor>();
        SetupButtons();
        TranslateText();
    }

    private void SetupButtons()
    {
        m_InitRate.AddYesEvent(delegate
        {
            OpenRatePage();
            HidePart(RatePopUps.Init, true);
            m_ActiveDialog = RatePopUps.None;
            // Disabling the component stops Update, so the prompt does not return until the next
            // Start checks the limits again.
            enabled = false;
        });
        m_InitRate.AddNoDelegate(delegate
        {
            HidePart(RatePopUps.Init, true);
            m_ActiveDialog = RatePopUps.None;
            enabled = false;
        });
    }

    private void Update()
    {
        // While a dialog is open the timer is frozen. Because OpenPart sets m_ActiveDialog,
        // OpenPart and SetShowed run once per showing rather than every frame.
        if (m_ActiveDialog != RatePopUps.None)
        {
            return;
        }
        if (m_TimePlayed < m_TimeWhenShowRate)
        {
            m_TimePlayed += Time.deltaTime;
        }
        else
        {
            OpenPart(RatePopUps.Init, true);
            SetShowed();
        }
    }

    private void TranslateText()
    {
        for (int i = 0; i < m_TranslateText.Length; i++)
        {
            // Null slots in m_TranslateText are skipped.
            if (m_TranslateText[i] != null)
                m_TranslateText[i].Translate();
        }
    }

    private void OpenPart(RatePopUps type, bool activateFade = false)
    {
        m_ActiveDialog = type;

        if (activateFade)
        {
            EnableFader(true);
        }

        switch (type)
        {
            case RatePopUps.Init:
                {
                    m_InitRate.Enable(true);
                    break;
                }
            case RatePopUps.Liked:
                {
                    m_LikedRate.Enable(true);
                    break;
                }
            case RatePopUps.Disliked:
                {
                    m_DislikedRate.Enable(true);
                    break;
                }
        }
    }

    private void HidePart(RatePopUps type, bool deactivateFade = false)
    {
        if (deactivateFade)
        {
            EnableFader(false);
        }

        switch (type)
        {
            case RatePopUps.Init:
                {
                    m_InitRate.Enable(false);
                    break;
                }
            case RatePopUps.Liked:
                {
                    m_LikedRate.Enable(false);
                    break;
                }
            case RatePopUps.Disliked:
                {
                    m_DislikedRate.Enable(false);
                    break;
                }
        }
    }

    private bool IsRated()
    {
        return PlayerPrefs.HasKey("Rated");
    }

    private void SetRated()
    {
        PlayerPrefs.SetInt("Rated", 1);
    }

    private void SetShowed()
    {
        int showedCount = PlayerPrefs.GetInt("RateShowedCount", 0);
        showedCount++;
        PlayerPrefs.SetInt("RateShowedCount", showedCount);
        // Stores the current local time as text; CanShowRate reads it back with DateTime.Parse.
        PlayerPrefs.SetString("TimeShowedRate", System.DateTime.Now.ToString());
    }

    private bool CanShowRate()
    {
        int showedCount = PlayerPrefs.GetInt("RateShowedCount", 0);
        // With count 0 and no timestamp, the prompt is allowed. After count 1 it needs more than 2
        // whole days since the last showing, after count 2 more than 3 whole days, and from count
        // 3 it never shows again. Days counts whole days only, so 2 days 23 hours counts as 2.
        if (showedCount > 2)
        {
            return false;
        }
        else
        {
            if (!PlayerPrefs.HasKey("TimeShowedRate"))
            {
                return true;
            }
            else
            {
                System.DateTime lastDate = System.DateTime.Parse(PlayerPrefs.GetString("TimeShowedRate"));
                return (System.DateTime.Now - lastDate).Days > (showedCount == 1 ? 2 : 3);
            }
        }
    }

    private void EnableFader(bool value)
    {
        // Showing fades from transparent to half-opaque black and hiding reverses it. On hide, the
        // fader stays active until the tween ends, then deactivates itself and clears the callback
        // so a later show is not switched off.
        m_Fader.from = !value ? new Color(0, 0, 0, 0.5f) : new Color(0, 0, 0, 0f);
        m_Fader.to = !value ? new Color(0, 0, 0, 0f) : new Color(0, 0, 0, 0.5f);
        if (!value)
        {
            m_Fader.onFinished = delegate
            {
                m_Fader.gameObject.SetActive(false);
                m_Fader.onFinished = null;
            };
        }
        else
        {
            m_Fader.gameObject.SetActive(value);
        }

        m_Fader.Reset();
        m_Fader.enabled = true;
    }

    /// <summary>
    /// Wraps a panel that has YesButton and NoButton children. Enable scales the panel from zero to
    /// one on show and back on hide, and deactivates it only after the shrink tween ends.
    /// </summary>
    private class RatePopUp
    {
        public GameObject m_Panel;
        public GameObject m_Yes;
        public GameObject m_No;

        public RatePopUp(GameObject g)
        {
            m_Panel = g;
            m_Yes = m_Panel.transform.Find("YesButton").gameObject;
            m_No = m_Panel.transform.Find("NoButton").gameObject;
        }

        public void AddYesEvent(ActionDelegate del)
        {
            // Each call adds another listener; Start calls each method once.
            m_Yes.GetComponent<Button>().onClick.AddListener(delegate
            {
                del();
            });
        }

        public void AddNoDelegate(ActionDelegate del)
        {
            m_No.GetComponent<Button>().onClick.AddListener(delegate
            {
                del();
            });
        }

        public void Enable(bool value)
        {
            TweenScale ts = m_Panel.GetComponent<TweenScale>();
            ts.from = !value ? Vector3.one : Vector3.zero;
            ts.to = !value ? Vector3.zero : Vector3.one;
            if (!value)
            {
                ts.onFinished = delegate
                {
                    m_Panel.SetActive(false);
                    ts.onFinished = null;
                };
            }
            else
            {
                m_Panel.SetActive(value);
            }

            ts.Reset();
            ts.enabled = true;
        }
    }
}
