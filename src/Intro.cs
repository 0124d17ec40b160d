/*
 * Drives the title screen and its level-select menu, all through child objects found by path under
 * m_GUI. Start wires the Play, Back, floor and grown-ups buttons. The Play click tweens the title
 * elements away and reveals the floor buttons. Back or Escape tweens them back. A floor click
 * calls LoadLevel, which fades to black and then swaps this object for m_Game. Two flags are
 * shared across these handlers: m_PlayClicked records whether the menu is in level select, and
 * m_CanLoadLevel gates floor clicks.
 */
using UnityEngine;
using Draralor;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;


public class Intro : MonoBehaviour
{
    private bool m_PlayClicked = false;

    public AnimationCurve m_TweenPlayButtonOn;
    public AnimationCurve m_TweenPlayButtonOff;

    public GameObject m_GUI;
    public GameObject m_Game;

    public App m_App;

    public AudioClip m_PressButton;
    private AudioSource m_Source;

    private Vector3 m_BackgroundScaleOff;
    private Vector3 m_BackgroundScaleOn;
    public bool m_IsFree;
    public GameObject reloadTipsObj;
    /// <summary>
    /// Runs on every enable, including when this object is reactivated after a game. It re-opens
    /// the floor gate that LoadLevel and the grown-ups dialog close.
    /// </summary>
    void OnEnable()
    {
        if (App._CanReload)
        {
            EnableReloadButton(true);
        }
        
        EnableFloorButtons();
    }

    void Start()
    {
		Application.targetFrameRate = 60;
        m_Source = GetComponent<AudioSource>();

        EnablePlayButton(true);
        EnableLevels(false);

        // Cache scale tween values
        TweenScale tsBack = m_GUI.transform.Find("Background").GetComponent<TweenScale>();
        m_BackgroundScaleOff = tsBack.from;
        m_BackgroundScaleOn = tsBack.to;

        ActivatePlayButton();
        m_GUI.transform.Find("Reload").GetComponent<Button>().onClick.AddListener(() =>
        {
            reloadTipsObj.SetActive(true);
        });
        int i;

        for (i = 0; i < 4; i++)
        {
            // A per-iteration copy is needed because C# lambdas capture the loop variable itself.
            // Without this copy, every handler would see i == 4 after the loop. For i = 0,
            // "Levels/Floor1" loads floor 0 on the left side and "Levels/Floor1a" loads floor 0 on
            // the right side.
            int floor = i;

            EventTrigger floorL = m_GUI.transform.Find("Levels/Floor" + (i + 1)).GetComponent<EventTrigger>();
            AddEventTrigger(floorL, () =>
                {
                    LoadLevel(floor, false);
                }, EventTriggerType.PointerUp);

            EventTrigger floorR = m_GUI.transform.Find("Levels/Floor" + (i + 1) + "a").GetComponent<EventTrigger>();
            AddEventTrigger(floorR, () =>
                {
                    LoadLevel(floor, true);
                }, EventTriggerType.PointerUp);
        }

        ActivateGrownUpButton();

        // These calls add PointerDown/PointerUp entries alongside the PointerUp entries added in
        // the loop above, so a floor release both resizes the button and loads the level.
        SetUpButton("Levels/Floor1a", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor2a", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor3a", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor4a", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor1", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor2", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor3", 1.85f, 1.80988f);
        SetUpButton("Levels/Floor4", 1.85f, 1.80988f);
        SetUpButton("Reload");
        SetUpButton("Back");
        SetUpButton("Play");
        SetUpButton("MoreApps", 2.4f, 2.0f);
        SetUpButton("GrownUps");
    }

    void Update()
    {
        // Back button
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape repeats the Back button's reset, but only while level select is open. It then
			// calls OnQuitGame on every Escape press, whatever the menu state.
			if(m_PlayClicked)
			{
				m_GUI.transform.Find("Back").GetComponent<Button>().onClick.RemoveAllListeners();
				CustomPushNotificationOpen.m_Instance.ShowBanner();
				EnableMoreAppsButton(true);
				EnableBackButton(false);
				EnableLevels(false);
				PlayButtonToLevelSelect(false);
				BackgroundToLevelSelect(false);
				EnableGrownUpsButton(true);
				EnableLogo(true);
				EnableFreeLogo(true);
				ActivatePlayButton();
				ActivateGrownUpButton();
				m_PlayClicked = false;
			}
            CytarenSdk.Instance.OnQuitGame();
		}
    }
    bool m_CanLoadLevel = true;
    /// <summary>
    /// Hides the reload tips and plays a video; only in the video's completion callback does it
    /// load scene build index 1 and clear App._CanReload.
    /// </summary>
    public void showADToReload() {
        reloadTipsObj.SetActive(false);
        CytarenSdk.PlayVideo(() =>
        {
            SceneManager.LoadSceneAsync(1);
            App._CanReload = false;
            Debug.Log("Reload全屏");
        });
    }
    void DisableFloorButtons() { m_CanLoadLevel = false; }
    void EnableFloorButtons() { m_CanLoadLevel = true; }
    /// <summary>
    /// Removing listeners first keeps repeated calls, from Start, Back and Escape, from stacking
    /// duplicate handlers. The click registers the access-granted delegate before InitLock, so that
    /// on success the floors are locked out and the dialog opens.
    /// </summary>
    public void ActivateGrownUpButton()
    {
        m_GUI.transform.Find("GrownUps").GetComponent<Button>().onClick.RemoveAllListeners();
        m_GUI.transform.Find("GrownUps").GetComponent<Button>().onClick.AddListener(() =>
        {
            KidLock._Instance.SetAccessGrantedDelegate(() =>
            {
                DisableFloorButtons();
                GrownUps.m_Instance.ShowDialog(true);
            });
            KidLock._Instance.InitLock();
        });
    }
    void ActivatePlayButton()
    {
        // No listeners are removed before adding, so this must not be called again until a click
        // has run. The handler clears all Play listeners on its first run, which makes it
        // one-shot, and Back/Escape re-add it.
        m_GUI.transform.Find("Play").GetComponent<Button>().onClick.AddListener(() =>
        {
			CustomPushNotificationOpen.m_Instance.CloseBanner();
            m_GUI.transform.Find("Play").GetComponent<Button>().onClick.RemoveAllListeners();
            m_GUI.transform.GetComponentInChildren<RandomLocalTween>().StopAnimation();
            EnableMoreAppsButton(false);
            EnableBackButton(true);
            PlayButtonToLevelSelect(true);
            BackgroundToLevelSelect(true);
            EnableGrownUpsButton(false);
            EnableLogo(false);
            EnableFreeLogo(false);
            ActivateBackButton();
            EnableFloorButtons();
            m_PlayClicked = true;
            EnableNeededLocks();
            // Which ad call runs depends on the SDK type, and none runs when IsCheat is set.
            if(CytarenSdk.Instance.CurrentSdkType==AdSdkType.VIVO){
                if (!CytarenSdk.Instance.IsCheat)
                {
                    CytarenSdk.Instance.ShowInterstitialTime();
                }
            }
            else if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.MOMOYU)
            {
                if(!CytarenSdk.Instance.IsCheat){
                    CytarenSdk.PlayFullVideo();
                }
            }
        });
    }
    void ActivateBackButton()
    {
        m_GUI.transform.Find("Back").GetComponent<Button>().onClick.RemoveAllListeners();
        m_GUI.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The handler removes itself so that the next ActivateBackButton call starts from an
            // empty listener list.
            m_GUI.transform.Find("Back").GetComponent<Button>().onClick.RemoveAllListeners();
            CustomPushNotificationOpen.m_Instance.ShowBanner();
            EnableMoreAppsButton(true);
            EnableBackButton(false);

            EnableLevels(false);
            PlayButtonToLevelSelect(false);
            BackgroundToLevelSelect(false);

            EnableGrownUpsButton(true);
            EnableLogo(true);
            EnableFreeLogo(true);
            ActivatePlayButton();
            ActivateGrownUpButton();
            m_PlayClicked = false;

            Debug.Log("back全屏");
        });
    }

    /// <summary>
    /// Example with value true: the Off curve scales Play from 1 to 0, and only when the tween
    /// finishes is Play hidden and Levels shown. With value false, Play is re-enabled at once so
    /// the 0 to 1 scale is visible. Assigning onFinished replaces any earlier callback.
    /// </summary>
    void PlayButtonToLevelSelect(bool value)
    {
        TweenScale ts = m_GUI.transform.Find("Play").GetComponent<TweenScale>();

        ts.animationCurve = value ? m_TweenPlayButtonOff : m_TweenPlayButtonOn;
        ts.delay = 0f;
        ts.from = !value ? Vector3.zero : Vector3.one;
        ts.to = !value ? Vector3.one : Vector3.zero;
        ts.onFinished = delegate()
            {
                if (value)
                {
                    EnablePlayButton(false);
                    EnableLevels(true);
                    EnableCars(false);
                }
            };

        if (!value)
        {
            EnablePlayButton(true);
            EnableCars(true);
        }

        ts.Reset();
        ts.Play(true);
    }

    void BackgroundToLevelSelect(bool value)
    {
        TweenScale ts = m_GUI.transform.Find("Background").GetComponent<TweenScale>();

        // True plays the cached original tween, Off to On; false plays it in reverse.
        ts.from = !value ? m_BackgroundScaleOn : m_BackgroundScaleOff;
        ts.to = !value ? m_BackgroundScaleOff : m_BackgroundScaleOn;

        ts.Reset();
        ts.Play(true);
    }

    void LoadLevel(int floor, bool right)
    {
        // The gate is closed just below, before the fade, so taps during the fade and while the
        // grown-ups dialog is open are ignored. OnEnable reopens it.
        if (!m_CanLoadLevel)
            return;

		if(CytarenSdk.Instance.CurrentSdkType==AdSdkType.VIVO){
            if (!CytarenSdk.Instance.IsCheat)
            {
                CytarenSdk.Instance.ShowInterstitialTime();
            }
        }else if(CytarenSdk.Instance.CurrentSdkType==AdSdkType.ERSANSAN){
            if (!CytarenSdk.Instance.IsCheat)
            {
                CytarenSdk.PlayFullVideoTime();
            }
        }else if(CytarenSdk.Instance.CurrentSdkType==AdSdkType.MOMOYU){
            if (!CytarenSdk.Instance.IsCheat)
            {
                CytarenSdk.PlayFullVideo();
            }
        }

        DisableFloorButtons();

        // The camera floor and side are set before the fade starts, so the game view is already
        // positioned when m_Game becomes active.
        m_App.m_Camera.m_CurrentFloor = floor;

        m_App.ShowReactivateButtons();

        m_App.m_Camera.FastElevatorSwitch(floor);

        m_App.m_Camera.SetFloorSide(right);

        Fader._Instance.FadeToBlack(new UITweener.OnFinished(() =>
        {
            gameObject.SetActive(false);
            m_Game.SetActive(true);

            Fader._Instance.FadeToAlpha(null);

            // The character-selection button is enabled if either this floor or the all-floors
            // entry reports as not locked.
            bool canPlayElevator = (!IAP.m_Instance.IsFloorLocked(floor) || !IAP.m_Instance.IsFloorLocked("unlock_all_floors"));

            App._Instance.m_CharSelectionR.EnableButton(canPlayElevator);
        }));
    }

    void EnableLevels(bool value)
    {
        GameObject levels = m_GUI.transform.Find("Levels").gameObject;

        // Skipping when the object is already in the requested state avoids a redundant SetActive
        // call.
        if (levels.activeSelf == value)
            return;

        levels.SetActive(value);
    }

    void EnablePlayButton(bool value)
    {
        GameObject title = m_GUI.transform.Find("Play").gameObject;

        if (title.activeSelf == value) 
            return;

        title.SetActive(value);
    }


    void EnableCars(bool value)
    {
    }

    /// <summary>
    /// Example with value true: the object is activated first and then slides from y 100 to y -100
    /// with no finish callback. With value false, it slides from -100 to 100 and deactivates only
    /// when the tween finishes. Reset followed by enabled = true restarts the tween.
    /// </summary>
    void EnableBackButton(bool value)
    {
        TweenAnchorPosition tap = m_GUI.transform.Find("Back").GetComponent<TweenAnchorPosition>();

        tap.from = !value ? new Vector3(100f, -100f, 0f) : new Vector3(100f, 100f, 0f);
        tap.to = !value ? new Vector3(100f, 100f, 0f) : new Vector3(100f, -100f, 0f);

        if (value)
        {
            tap.gameObject.SetActive(true);
            tap.onFinished = null;
        }
        else
        {
            tap.onFinished = delegate()
            {
                tap.gameObject.SetActive(false);
            };
        }

        tap.Reset();
        tap.enabled = true;
    }
    #region 解锁管理
    public void EnableNeededLocks()
    {
        // When the all-floors entry is not locked, every floor pair shows Unlocked. Otherwise each
        // floor n uses its own "unlock_n_floor" entry.
        if (!IAP.m_Instance.IsFloorLocked("unlock_all_floors"))
        {
            for (int j = 1; j <= 4; ++j)
            {
                m_GUI.transform.Find("Levels/Floor" + j + "a/Locked").gameObject.SetActive(false);
                m_GUI.transform.Find("Levels/Floor" + j + "/Locked").gameObject.SetActive(false);
                m_GUI.transform.Find("Levels/Floor" + j + "a/Unlocked").gameObject.SetActive(true);
                m_GUI.transform.Find("Levels/Floor" + j + "/Unlocked").gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 1; i <= 4; ++i)
            {
                // Despite its name, isOpen is true when the floor is locked, so true shows the
                // Locked children and hides the Unlocked ones.
                bool isOpen =IAP.m_Instance.IsFloorLocked("unlock_" + i + "_floor");

                Debug.Log("Floor number " + i + " is locked " + isOpen);
                
                m_GUI.transform.Find("Levels/Floor" + i + "a/Locked").gameObject.SetActive(isOpen);
                m_GUI.transform.Find("Levels/Floor" + i + "/Locked").gameObject.SetActive(isOpen);
                m_GUI.transform.Find("Levels/Floor" + i + "a/Unlocked").gameObject.SetActive(!isOpen);
                m_GUI.transform.Find("Levels/Floor" + i + "/Unlocked").gameObject.SetActive(!isOpen);
            }
        }

    }
    #endregion

    void EnableMoreAppsButton(bool value)
    {
        TweenAnchorPosition tap = m_GUI.transform.Find("MoreApps").GetComponent<TweenAnchorPosition>();

        tap.delay = 0f;
        // With value true the button moves from y -260 to 260 after activation. With value false
        // it moves back and is deactivated in the finish callback, which is the same pattern as
        // EnableBackButton.
        tap.to   = !value ? new Vector3(-210f, -260f, 0f) : new Vector3(-210f, 260f, 0f);
        tap.from = !value ? new Vector3(-210f, 260f, 0f) : new Vector3(-210f, -260f, 0f);

        if (value)
        {
            tap.gameObject.SetActive(true);
            tap.onFinished = null;
        }
        else
        {
            tap.onFinished = delegate()
            {
                tap.gameObject.SetActive(false);
            };
        }

        tap.Reset();
        tap.enabled = true;
    }

    void EnableGrownUpsButton(bool value)
    {
        TweenAnchorPosition tap = m_GUI.transform.Find("GrownUps").GetComponent<TweenAnchorPosition>();

        // Unlike the Back and MoreApps buttons, this button is only moved and never deactivated:
        // true tweens y from 100 to -100, false the reverse.
        tap.from = !value ? new Vector3(250f, -100f, 0f) : new Vector3(250f, 100f, 0f);
        tap.to = !value ? new Vector3(250f, 100f, 0f) : new Vector3(250f, -100f, 0f);

        tap.Reset();
        tap.enabled = true;
    }
    /// <summary>
    /// 免费图标
    /// </summary>
    /// <param name="value"></param>
    void EnableFreeLogo(bool value)
    {
        TweenLocalPosition pos = m_GUI.transform.Find("Background/Free").GetComponent<TweenLocalPosition>();

        // Only the x position changes: true slides from 822 to 559, false from 559 to 822.
        pos.from = !value ? new Vector3(559f, 296f, 0f) : new Vector3(822f, 296f, 0f);
        pos.to = !value ? new Vector3(822f, 296f, 0f) : new Vector3(559f, 296f, 0f);

        pos.Reset();
        pos.enabled = true;
    }
    /// <summary>
    /// 重新游戏按钮
    /// </summary>
    /// <param name="value"></param>
    void EnableReloadButton(bool value)
    {
        TweenAnchorPosition tap = m_GUI.transform.Find("Reload").GetComponent<TweenAnchorPosition>();

        // Only the true case is called here, from OnEnable, and it slides y from 100 to -100.
        tap.from = !value ? new Vector3(-98f, -100f, 0f) : new Vector3(-98f, 100f, 0f);
        tap.to = !value ? new Vector3(-98f, 100f, 0f) : new Vector3(-98f, -100f, 0f);

        tap.Reset();
        tap.enabled = true;
    }
    /// <summary>
    /// 图标
    /// </summary>
    /// <param name="value"></param>
    void EnableLogo(bool value)
    {
        TweenLocalPosition pos = m_GUI.transform.Find("Background/Logo").GetComponent<TweenLocalPosition>();

        // True moves the logo's y from 692 down to 342; false moves it back up.
        pos.from = !value ? new Vector3(32f, 342f, 0f) : new Vector3(32f, 692f, 0f);
        pos.to = !value ? new Vector3(32f, 692f, 0f) : new Vector3(32f, 342f, 0f);

        pos.Reset();
        pos.enabled = true;
    }
    /// <summary>
    /// Wraps a parameterless action so it ignores the event data. Each call appends a new entry, so
    /// calling it twice for the same object and event type runs both actions.
    /// </summary>
    void AddEventTrigger(EventTrigger et, UnityAction action, EventTriggerType triggerType)
    {
        EventTrigger.TriggerEvent triggerEvent = new EventTrigger.TriggerEvent();
        triggerEvent.AddListener((eventData) => { action(); });

        EventTrigger.Entry e = new EventTrigger.Entry()
        {
            callback = triggerEvent,
            eventID = triggerType,
        };

        et.triggers.Add(e);
    }

    /// <summary>
    /// PointerDown plays the press sound and scales to sizeClicked, and PointerUp scales back to
    /// sizeNormal. With the defaults, a button grows to 1.2 and returns to 1.0.
    /// </summary>
    void SetUpButton(string path, float sizeClicked = 1.2f, float sizeNormal = 1.0f)
    {
        EventTrigger et = m_GUI.transform.Find(path).GetComponent<EventTrigger>();
        AddEventTrigger(et, () => { m_Source.PlayOneShot(m_PressButton); ScaleUp(et.gameObject, sizeClicked); }, EventTriggerType.PointerDown);
        AddEventTrigger(et, () => { ScaleUp(et.gameObject, sizeNormal); }, EventTriggerType.PointerUp);
    }

    void ScaleUp(GameObject g, float target)
    {
        // The last TweenScale component is used, which can differ from the first one that
        // GetComponent returns for the Play and Background tweens. An object with no TweenScale
        // would throw here.
        TweenScale[] tr = g.GetComponents<TweenScale>();
        // Starting from the current local scale lets a press or release that interrupts a running
        // tween continue smoothly instead of jumping.
        tr[tr.Length - 1].from = g.transform.localScale;
        tr[tr.Length - 1].to = Vector3.one * target;
        tr[tr.Length - 1].Reset();
        tr[tr.Length - 1].Play(true);
    }
}
