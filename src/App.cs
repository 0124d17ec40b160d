/*
 * Central scene controller. Awake publishes the static _Instance and initializes the core managers
 * in a fixed order. Start and OnEnable wire the Home, elevator and selection buttons. An elevator
 * press moves the camera one floor and runs an ad call chosen by SDK type, then swaps each
 * elevator button with its deactivated twin at floors 3 and 0. LoadMenu, reached from Home or from
 * Escape while the kid lock is closed, fades to black and hides the current floor and this
 * object's parent. It then reactivates the intro. Serializable data classes for app and banner
 * info follow.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class App : MonoBehaviour
{
    public List<GameObject> m_FloorObjects = new List<GameObject>();
    /// <summary>
    /// Set to true every time LoadMenu runs.
    /// </summary>
    public static bool _CanReload;

    /// <summary>
    /// Assigned in Awake; other components reach the managers through it, for example m_Sounds and
    /// m_Camera.
    /// </summary>
    public static App _Instance;

    public Zorder m_Zorder;
    public CameraControll m_Camera;
    public InputProcess m_Inputs;
    public ClothesManager m_Clothes;
    public SoundManager m_Sounds;
    public GravityManager m_Gravity;
    public CharSelectionRefactor m_CharSelectionR;
    public GameObject m_Intro;
    public CharRepositioning m_Reposition;
    public Particles m_Particles;
    public IAP m_IAP;
    public FloorLocks m_Locks;

    void Awake()
    {
        _Instance = this;
        Application.targetFrameRate = 60;

        // Runs in Awake, so these managers are initialized before any Start method in the scene.
        m_Zorder.Init();
        m_Camera.Init();
        m_Inputs.Init();
        m_Clothes.Init();
        m_Sounds.Init();
        m_Gravity.Init();
    }

    void OnEnable()
    {
        // Clearing before adding stops repeated enables from stacking Home handlers. The handler
        // also clears itself, so a second press during the fade cannot start LoadMenu again.
        transform.Find("GUI/Home").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("GUI/Home").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            transform.Find("GUI/Home").GetComponent<Button>().onClick.RemoveAllListeners();
            Debug.Log("home 全屏");
            LoadMenu();
        });
    }

    void OnApplicationQuit()
    {

    }

    void Start()
    {
        // Added once in Start without clearing, unlike the Home button.
        transform.Find("GUI/Down/Down").GetComponent<Button>().onClick.AddListener(LowerFloor);
        transform.Find("GUI/Up/Up").GetComponent<Button>().onClick.AddListener(UpperFloor);

        // Each path needs an EventTrigger and a TweenScale for the press feedback.
        SetUpButton("GUI/Home");
        SetUpButton("GUI/Down/Down");
        SetUpButton("GUI/Up/Up");
        SetUpButton("GUI/Selection/Button");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the KidLock panel is open.
            if(!KidLock._Instance.m_Opened)
                LoadMenu();
        }
    }

    /// <summary>
    /// With true, the Up and Down groups tween on x from 80 to -80; with false they tween back. y
    /// stays at 216 for Up and 94 for Down.
    /// </summary>
    public void EnableElevatorButton(bool value)
    {
        TweenAnchorPosition tween = transform.Find("GUI/Up").GetComponent<TweenAnchorPosition>();
        tween.from = value ? new Vector3(80f, 216f, 0f) : new Vector3(-80f, 216f, 0f);
        tween.to = value ? new Vector3(-80f, 216f, 0f) : new Vector3(80f, 216f, 0f);
        tween.Reset();
        tween.Play(true);
        tween = transform.Find("GUI/Down").GetComponent<TweenAnchorPosition>();
        tween.from = value ? new Vector3(80f, 94f, 0f) : new Vector3(-80f, 94f, 0f);
        tween.to = value ? new Vector3(-80f, 94f, 0f) : new Vector3(80f, 94f, 0f);
        tween.Reset();
        tween.Play(true);
    }

    /// <summary>
    /// On pointer down, plays PickPlastic and grows the button to 1.2 scale; on pointer up, it
    /// returns to scale 1.
    /// </summary>
    void SetUpButton(string path)
    {
        EventTrigger et = transform.Find(path).GetComponent<EventTrigger>();
        AddEventTrigger(et, delegate ()
        {
            m_Sounds.PlayOneShot(SoundType.PickPlastic);
            ScaleUp(et.gameObject, 1.2f);
        }, EventTriggerType.PointerDown);
        AddEventTrigger(et, delegate ()
        {
            ScaleUp(et.gameObject, 1f);
        }, EventTriggerType.PointerUp);
    }

    /// <summary>
    /// There is no bounds check here; at floor 0 the Down button is hidden by
    /// ShowReactivateButtons. Example: at floor 2 this calls ElevatorSwitchFloor(1, 0).
    /// </summary>
    void LowerFloor()
    {
        int currFloor = m_Camera.m_CurrentFloor;
        _Instance.m_Camera.ElevatorSwitchFloor(currFloor - 1, 0);
        ReactivateButtons();
    }

    void UpperFloor()
    {
        int currFloor = m_Camera.m_CurrentFloor;
        _Instance.m_Camera.ElevatorSwitchFloor(currFloor + 1, 0);
        ReactivateButtons();
    }

    /// <summary>
    /// Makes the ad call for the VIVO, ERSANSAN or MOMOYU SDK type, skipped when IsCheat is set.
    /// Every path then refreshes the button visibility.
    /// </summary>
    public void ReactivateButtons()
    {
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.VIVO)
        {
            if (!CytarenSdk.Instance.IsCheat)
            {
                 CytarenSdk.Instance.ShowInterstitialTime();
            }
        }
        else if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            if (!CytarenSdk.Instance.IsCheat)
            {
                CytarenSdk.PlayFullVideoTime();
            }
        }
        else if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.MOMOYU)
        {
            if (!CytarenSdk.Instance.IsCheat)
            {
                CytarenSdk.PlayFullVideo();
            }
        }
        ShowReactivateButtons();
    }
    public void  ShowReactivateButtons()
    {
        // Floor 3 is treated as the top and floor 0 as the bottom. Example: at floor 3, Up is
        // hidden, Up_Deactivated is shown and Down stays active.
        transform.Find("GUI/Up/Up").gameObject.SetActive(!(m_Camera.m_CurrentFloor == 3));
        transform.Find("GUI/Down/Down").gameObject.SetActive(!(m_Camera.m_CurrentFloor == 0));
        transform.Find("GUI/Up/Up_Deactivated").gameObject.SetActive(m_Camera.m_CurrentFloor == 3);
        transform.Find("GUI/Down/Down_Deactivated").gameObject.SetActive(m_Camera.m_CurrentFloor == 0);
    }

    public int GetCurrentFloor()
    {
        return m_Camera.m_CurrentFloor;
    }

    public GameObject GetCurrentFloorObject()
    {
        // Indexes the camera's floor list with the current floor number.
        return m_Camera.m_FloorObjects[GetCurrentFloor()];
    }

    void LoadMenu()
    {
        // Closes the character selection panel first if it is open.
        if (m_CharSelectionR.m_Opened)
            m_CharSelectionR.TogglePanel();

        _Instance.EnableElevatorButton(true);
        _CanReload = true;
        // The scene swap happens inside the fade callback, so it occurs only once the screen is
        // black. It stores IgnoreCollider=1, hides the floor and this parent, shows the intro,
        // then fades back in.
        Fader._Instance.FadeToBlack(delegate ()
        {
            m_Camera.m_EnabledMovement = true;
            PlayerPrefs.SetInt("IgnoreCollider", 1);
            m_Camera.m_FloorObjects[m_Camera.m_CurrentFloor].SetActive(false);
            transform.parent.gameObject.SetActive(false);
            m_Intro.SetActive(true);
            m_Intro.GetComponent<Intro>().EnableNeededLocks();
            Fader._Instance.FadeToAlpha(null);
        });
    }

    void ScaleUp(GameObject g, float target)
    {
        TweenScale ts = g.GetComponent<TweenScale>();
        // Tweens from the current scale, so a press released mid-animation continues smoothly.
        ts.from = g.transform.localScale;
        ts.to = Vector3.one * target;
        ts.Reset();
        ts.Play(true);
    }

    /// <summary>
    /// Wraps a parameterless action as an EventTrigger entry that ignores the event data. Each call
    /// appends another entry.
    /// </summary>
    void AddEventTrigger(EventTrigger et, UnityEngine.Events.UnityAction action, EventTriggerType triggerType)
    {
        EventTrigger.TriggerEvent trigger = new EventTrigger.TriggerEvent();
        trigger.AddListener((eventData) => action());
        EventTrigger.Entry entry = new EventTrigger.Entry()
        {
            callback = trigger,
            eventID = triggerType
        };
        et.triggers.Add(entry);
    }

}

/// <summary>
/// Plain serializable data holders with public fields.
/// </summary>
[System.Serializable]
public class AppInfo
{
    public string AppName;
    public string OS;
}

[System.Serializable]
public class BannerInfo
{
    public string AppName;
    public string IconURL;
    public string[] ImageURL;
    public string Link;
}

[System.Serializable]
public class BannerComponents
{
    public string m_AppName;
    public GameObject m_Object;
    public string m_Applink;
    public List<Texture2D> m_ScreenShots = new List<Texture2D>();
    public Texture2D m_Icon;
    public List<TweenAnchorPosition> m_Tweens = new List<TweenAnchorPosition>();
    public int m_TweenIndex;

    /// <summary>
    /// Sets only the name and link; the lists start empty and m_TweenIndex starts at 0.
    /// </summary>
    public BannerComponents(string name, string link)
    {
        m_AppName = name;
        m_Applink = link;
    }
}
