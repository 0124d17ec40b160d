/*
 * Runs a slide-up character tray: a camera rig that shows characters lined up in GUI slots, a
 * button that opens and closes it, and drag panning with inertia. CameraProcess receives the input
 * flags and pans the tray camera, and Update finishes any inertial glide. While a character moves
 * between the tray and the game world, Update slides the others into their slots. TogglePanel may
 * show an ad, updates lock overlays and starts the tray camera, button and main camera tweens. An
 * open tray closes itself after 10 seconds with no press or drag.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CharSelectionRefactor : MonoBehaviour
{
    public Character m_LastChar;
    /// <summary>
    /// -1 means no slot is reserved; otherwise ProcessGUICharacterPositions leaves the character at
    /// this index where it is.
    /// </summary>
    public int m_IndexToMakeSpace = -1;
    /// <summary>
    /// Slot i sits at local x = i * spacing - 5, so with 1.5 slot 2 is at -2.
    /// </summary>
    public float m_CharacterPlacementSpace = 1.5f;
    public bool m_NeedToMakeSpace;
    public bool m_Opened;
    private bool m_ButtonEnabled = true;
    /// <summary>
    /// Seconds left before an open tray closes; set to 10 on toggle, on any pressed tray character
    /// and on every drag frame.
    /// </summary>
    private float m_TimerToClose;
    /// <summary>
    /// Turns false when a hold leaves the GUI area, so the drag start is taken again on re-entry
    /// and the camera does not jump.
    /// </summary>
    private bool m_InGUIBefore = true;
    private float m_MoveSpeed = 15;

    public Character[] m_Characters;
    public List<Character> m_CharactersInGUI;
    [HideInInspector]
    public GameObject m_Parent;
    private Transform m_CameraTransform;
    [HideInInspector]
    public Camera m_Camera;

    private float m_MinX;
    private float m_MaxX;
    private float m_CameraRatio;
    private Vector3 m_CameraStartPosition;
    private Vector3 m_Diference;
    private bool m_WasPressed;
    private float m_DragPower;
    /// <summary>
    /// Only the newest 10 |Mouse X| samples are kept; their average becomes the inertia power on
    /// release.
    /// </summary>
    private List<float> m_DragPowerList = new List<float>(30);
    private TweenPositionY_NoOrder m_CameraTween;
    public float m_OpenedHeight;
    public float m_ClosedHeight;

    private TweenAnchorPosition m_ButtonTween;
    private TweenAnchorPosition m_UpTween;
    private TweenAnchorPosition m_DownTween;

    public List<Character> m_LockCharacters = new List<Character>();

    void Start()
    {
        // Used with the orthographic size to get half the view width in world units for
        // LimitPosition.
        m_CameraRatio = 1f * Screen.width / Screen.height;
        m_Parent = transform.Find("Rig").gameObject;
        m_CameraTransform = transform.Find("Rig/Camera");
        m_Camera = m_CameraTransform.GetComponent<Camera>();
        m_CameraTween = m_CameraTransform.GetComponent<TweenPositionY_NoOrder>();
        m_ButtonTween = App._Instance.transform.Find("GUI/Selection/Button").GetComponent<TweenAnchorPosition>();

        m_UpTween = App._Instance.transform.Find("GUI/Up").GetComponent<TweenAnchorPosition>();
        m_DownTween = App._Instance.transform.Find("GUI/Down").GetComponent<TweenAnchorPosition>();

        m_ButtonTween.GetComponent<Button>().onClick.AddListener(delegate
        {
            App._Instance.transform.Find("GUI/Selection/Button/Tip").GetComponent<UITip>().SetClicked();
            TogglePanel();
        });

        RecalculateGUICharacterPositions();
    }

    void Update()
    {
        if (m_Opened)
        {
            // A pressed tray character keeps the tray open for another 10 seconds.
            foreach (Character c in m_CharactersInGUI)
            {
                if (c.m_Pressed)
                {
                    m_TimerToClose = 10;
                    break;
                }
            }
            m_TimerToClose -= Time.deltaTime;
            if (m_TimerToClose <= 0)
            {
                TogglePanel();
            }

            //camera dragging position stop
            if(!m_WasPressed && m_DragPower>0.01f)
            {
                float value = Vector2.Distance(m_CameraTransform.position, LimitPosition(m_CameraTransform.position - m_Diference));
                m_CameraTransform.position = Vector3.MoveTowards(m_CameraTransform.position, LimitPosition(m_CameraTransform.position - m_Diference), value * m_MoveSpeed * Time.deltaTime * m_DragPower);
                m_DragPower /= 1.15f;
            }
            // Re-sorting by x lets the dragged character's position choose its slot while the
            // others slide into theirs.
            if(m_NeedToMakeSpace)
            {
                ProcessGUICharacterPositions();
                if (m_LastChar != null)
                {
                    FindPosition(m_LastChar, Vector3.zero);
                }
            }
        }
    }

    /// <summary>
    /// Called with the current input's down, hold and up flags. A press outside the GUI area starts
    /// no drag.
    /// </summary>
    public void CameraProcess(bool down, bool hold, bool up)
    {
        if (down)
        {
            //If not on the gui
            if (!App._Instance.m_Inputs.IsInGUIArea())
            {
                m_WasPressed = false;
                return;
            }
            m_DragPowerList.Clear();
            m_DragPower = 0;
            m_CameraStartPosition = m_Camera.ScreenToWorldPoint(Input.mousePosition);
            m_WasPressed = true;
        }
        if (up)
        {
            m_WasPressed = false;
            // The sample average is clamped to 0..1, e.g. samples 0.2 and 0.4 give 0.3.
            m_DragPower = GetAvarageDragPower();
            m_DragPower = Mathf.Clamp01(m_DragPower);
            m_DragPowerList.Clear();
        }
        if (hold)
        {
            if (!m_WasPressed)
                return;
            if (!App._Instance.m_Inputs.IsInGUIArea())
            {
                m_InGUIBefore = false;
                return;
            }

            if (!m_InGUIBefore)
            {
                m_CameraStartPosition = m_Camera.ScreenToWorldPoint(Input.mousePosition);
                m_InGUIBefore = true;
            }
            AddDragPower(Mathf.Abs(Input.GetAxis("Mouse X")));
            m_TimerToClose = 10;
            // Only x counts: the pointer's world x minus the start x. The camera moves by minus
            // this offset, so the tray content follows the pointer.
            m_Diference = m_Camera.ScreenToWorldPoint(Input.mousePosition);
            m_Diference.y = 0;
            m_Diference.z = 0;
            m_Diference.x -= m_CameraStartPosition.x;
            float value = Vector2.Distance(m_CameraTransform.transform.position, LimitPosition(m_CameraTransform.position - m_Diference));
            // The step is distance * 15 * deltaTime, so at a deltaTime of 0.02 the camera covers
            // 30% of the remaining gap per frame.
            m_CameraTransform.position = Vector3.MoveTowards(m_CameraTransform.position, LimitPosition(m_CameraTransform.position - m_Diference), value * m_MoveSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Flips the open state. On opening it may request an ad, depending on the SDK type. It then
    /// refreshes lock overlays, starts the three tweens and restarts the close timer.
    /// </summary>
    public void TogglePanel()
    {
        m_Opened = !m_Opened;
        if (m_Opened == true)
        {
            Debug.Log("打开人物全屏");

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
        }
           

        if (!CytarenSdk.IsNoAds)
        {
            foreach (Character c in m_LockCharacters)
            {
                foreach (Character tcharacter in m_CharactersInGUI)
                {
                    if (c.gameObject.name == tcharacter.gameObject.name)
                    {
                        // The index is the text after the last 'd' in the object name, e.g. a name
                        // ending in "d12" gives 12; a non-numeric tail makes int.Parse throw.
                        int _index = c.gameObject.name.LastIndexOf('d');
                        int _secondindex = int.Parse(c.gameObject.name.Substring(_index + 1, c.gameObject.name.Length - _index - 1));
                        // With no stored value the default of 1 counts as locked: the lock overlay
                        // is shown and dragging is turned off.
                        if (PlayerPrefs.GetInt("LockCharacter_" + _secondindex, 1) == 1)
                        {
                            c.transform.Find("UserLock_" + _secondindex).gameObject.SetActive(true);
                            c.gameObject.layer = c.gameObject.layer;
                            c.m_CanDrag = false;
                        }
                            
                        break;
                    }
                }
            }
        }

        TweenCamera(m_Opened);
        TweenButton(m_Opened);
        TweenMainCamera(m_Opened);
        m_TimerToClose = 10;
    }

    /// <summary>
    /// Clearing m_LastChar and the reserved index stops Update from re-sorting on this character's
    /// behalf, while the remaining tray characters close the gap.
    /// </summary>
    public void MoveCharactersToGame(Character c, Vector3 mousePosition)
    {
        c.m_Floor = App._Instance.GetCurrentFloor();
        c.transform.SetParent(App._Instance.GetCurrentFloorObject().transform);
        c.m_StartDragOffset.z = 0;
        c.EnableGravity(true);
        c.EnableOrder(true);
        c.m_InGUI = false;
        c.m_CanOrderWhileDragging = true;
        m_CharactersInGUI.Remove(c);
        m_NeedToMakeSpace = true;
        m_LastChar = null;
        m_IndexToMakeSpace = -1;
        TweenScale.Begin(c.gameObject, 0.3f, c.transform.localScale, new Vector3(3.92f, 3.92f, 3.92f), 0, UITweener.Method.EaseInOut);
    }

    /// <summary>
    /// Becomes m_LastChar, so Update keeps re-sorting the tray by x while it is placed, and shrinks
    /// to the tray scale of 2.5.
    /// </summary>
    public void MoveCharacterToGUI(Character c, Vector3 mousePosition)
    {
        c.transform.SetParent(m_Parent.transform);
        c.m_StartDragOffset.z = 0;
        c.EnableGravity(false);
        c.EnableOrder(false);
        c.m_InGUI = true;
        c.m_CanOrderWhileDragging = false;
        m_CharactersInGUI.Add(c);
        m_LastChar = c;

        m_NeedToMakeSpace = true;
        c.RemoveAllEvents();
        TweenScale.Begin(c.gameObject, 0.3f, c.transform.localScale, new Vector3(2.5f, 2.5f, 2.5f), 0, UITweener.Method.EaseInOut);
    }

    public void EnableButton(bool value)
    {
        // Returning on an unchanged value keeps repeated calls from replaying the slide.
        if (value == m_ButtonEnabled)
        {
            return;
        }
        m_ButtonEnabled = value;
        
        m_ButtonTween.from = !value ? new Vector3(94.5f, 87.5f, 0) : new Vector3(-94.5f, 87.5f, 0);
        m_ButtonTween.to = !value ? new Vector3(-94.5f, 87.5f, 0) : new Vector3(94.5f, 87.5f, 0);
        m_ButtonTween.Reset();
        m_ButtonTween.Play(true);
    }

    private void TweenCamera(bool open)
    {
        m_CameraTween.from = !open ? m_OpenedHeight : m_ClosedHeight;
        m_CameraTween.to = !open ? m_ClosedHeight : m_OpenedHeight;

        // Opening clears onFinished so a pending close callback cannot hide the rig after it
        // reopens; closing hides the rig only once the tween ends.
        if (open == true)
        {
            m_CameraTween.onFinished = null;
            m_Parent.SetActive(true);
        }
        else
        {
            m_CameraTween.onFinished = delegate
            {
                m_Parent.SetActive(false);
            };
        }

        m_CameraTween.Reset();
        m_CameraTween.enabled = true;
    }

    private void TweenButton(bool value)
    {
        // All three controls rise by the same 372 units when opened (87.5 to 459.5, 216 to 588, 94
        // to 466); the button's x still follows m_ButtonEnabled.
        m_ButtonTween.to = new Vector3(!m_ButtonEnabled ? -94.5f : 94.5f, !value ? 87.5f : 459.5f, 0);
        m_ButtonTween.from = !value ? new Vector3(94.5f, 459.5f, 0) : new Vector3(94.5f, 87.5f, 0);
        m_ButtonTween.Reset();
        m_ButtonTween.Play(true);
        m_UpTween.to = !value ? new Vector3(-80f, 216f, 0) : new Vector3(-80, 588, 0);
        m_UpTween.from = !value ? new Vector3(-80, 588, 0) : new Vector3(-80f, 216f, 0);
        m_UpTween.Reset();
        m_UpTween.Play(true);

        m_DownTween.to = !value ? new Vector3(-80f, 94f, 0) : new Vector3(-80, 466, 0);
        m_DownTween.from = !value ? new Vector3(-80, 466, 0) : new Vector3(-80f, 94f, 0);
        m_DownTween.Reset();
        m_DownTween.Play(true);
    }

    public void TweenMainCamera(bool value)
    {
        Transform cam = Camera.main.transform;
        TweenPosition tween = cam.GetComponent<TweenPosition>();
        // Floor y plus half the view height puts the camera's lower edge on the current floor;
        // opening lowers the main camera by 2 over 0.7 s.
        float posY = App._Instance.m_Camera.m_FloorRects[App._Instance.m_Camera.m_CurrentFloor].y + Camera.main.orthographicSize;

        tween.from = !value ? new Vector3(cam.position.x, posY - 2, cam.position.z) : new Vector3(cam.position.x, posY, cam.position.z);
        tween.to = !value ? new Vector3(cam.position.x, posY, cam.position.z) : new Vector3(cam.position.x, posY - 2, cam.position.z);
        tween.duration = 0.7f;
        tween.delay = 0;
        tween.Reset();
        tween.Play(true);
    }

    void AddDragPower(float value)
    {
        // Once full, the window shifts left by one and the newest sample goes into index 9.
        if (m_DragPowerList.Count >= 10)
        {
            for (int i = 0; i < m_DragPowerList.Count - 1; ++i)
            {
                m_DragPowerList[i] = m_DragPowerList[i + 1];
            }
            m_DragPowerList[9] = value;
        }
        else
        {
            m_DragPowerList.Add(value);
        }
    }

    float GetAvarageDragPower()
    {
        float result = 0;
        for (int i = 0; i < m_DragPowerList.Count; ++i)
        {
            result += m_DragPowerList[i];
        }
        // An empty list divides by 1 and yields 0.
        return result / (m_DragPowerList.Count == 0 ? 1 : m_DragPowerList.Count);
    }

    void MoveCharacterToPosition(Character c)
    {
        // The Up handler ends slot making by clearing the flag, the reserved index and the last
        // character.
        c.AddEvent(ActionType.Up, gameObject, delegate
        {
            m_NeedToMakeSpace = false;
            m_IndexToMakeSpace = -1;
            m_LastChar = null;
        }, float.MaxValue);
    }

    public void FindPosition(Character c, Vector3 pos)
    {
        // The list order becomes the slot order that ProcessGUICharacterPositions uses, so slots
        // follow the left-to-right placement.
        m_CharactersInGUI = m_CharactersInGUI.OrderBy(x => x.transform.position.x).ToList();
    }

    private void MoveElementIfNeeded(int index, Character c)
    {
        // Reinserting at the index moves c into that slot and shifts the characters after it by
        // one.
        if (m_IndexToMakeSpace != index)
        {
            //Remove the element and replace it in the list at the new
            //index to create a new drop point visualization
            m_CharactersInGUI.Remove(c); //remove from the list
            m_CharactersInGUI.Insert(index, c); //re-add at the new index
        }
    }

    private void ProcessGUICharacterPositions()
    {
        for (int i = 0; i < m_CharactersInGUI.Count; ++i)
        {
            // The other characters slide toward their slots at 4 units per second.
            if (i != m_IndexToMakeSpace)
            {
                m_CharactersInGUI[i].transform.localPosition = Vector3.MoveTowards(m_CharactersInGUI[i].transform.localPosition, new Vector3(i * m_CharacterPlacementSpace - 5f, -0.1f, 0), Time.deltaTime * 4);
            }
        }
    }

    private void RecalculateGUICharacterPositions()
    {
        for (int i = 0; i < m_CharactersInGUI.Count; ++i)
        {
            m_CharactersInGUI[i].transform.localPosition = new Vector3(i * m_CharacterPlacementSpace - 5f, -0.1f, 0);
            m_CharactersInGUI[i].transform.localScale = Vector3.one * 2.5f;
        }
    }

    public Vector3 LimitPosition(Vector3 pos)
    {
        m_MinX = 0;
        // Example: with 4 characters at spacing 1.5, max is 8; with an orthographic size of 2 and
        // a ratio of 1.5 the half width is 3, so x = 1 becomes 3 and x = 7 becomes 5. When the
        // content is narrower than the view, the max check runs last and wins.
        m_MaxX = m_CharactersInGUI.Count * m_CharacterPlacementSpace + 2;

        if (pos.x - m_Camera.orthographicSize * m_CameraRatio < m_MinX) { pos.x = m_MinX + m_Camera.orthographicSize * m_CameraRatio; }
        if (pos.x + m_Camera.orthographicSize * m_CameraRatio > m_MaxX) { pos.x = m_MaxX - m_Camera.orthographicSize * m_CameraRatio; }

        return pos;
    }
}
