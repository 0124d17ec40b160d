/*
 * Turns raw touches into per-finger press, hold and release calls on the InteractableObject
 * components under each finger, and passes the same per-finger flags to the camera scripts. Every
 * frame, Update runs CaptureMouseStates. That method records each touch's position and phase flags
 * by fingerId, then sends Began to MouseDown, Moved or Stationary to MouseHold, and Ended or
 * Canceled to MouseUp. MouseDown raycasts into the 2D physics scene and stores the hit object and
 * its components in that finger's slot, which MouseHold and MouseUp reuse until release clears it.
 * Update then reads those slots to decide, per finger, whether the touch pans the camera or drags
 * an object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputProcess : MainComponent
{

    Ray m_Ray;
    RaycastHit2D m_Hit;

    /// <summary>
    /// One slot per finger, indexed by fingerId; Start fills five empty arrays, so fingers 0 to 4
    /// have slots. An empty array means the last press hit nothing interactive, null means the
    /// finger released its object, and a non-empty array means the finger is holding something.
    /// </summary>
    public List<InteractableObject[]> m_Components = new List<InteractableObject[]>();
    public List<Vector3> m_MousePos = new List<Vector3>();
    public List<GameObject> m_CurrentObject = new List<GameObject>();
    /// <summary>
    /// Per-finger flags set by CaptureMouseStates; at most one of down, hold and up is true for a
    /// finger, and all are cleared when no touches remain.
    /// </summary>
    public List<bool> down = new List<bool>();
    public List<bool> hold = new List<bool>();
    public List<bool> up = new List<bool>();
    public List<int> fingers = new List<int>();

    /// <summary>
    /// Recomputed every Update; set when a finger whose slot is an empty array is handed to the
    /// camera, and by ForceObjectDown.
    /// </summary>
    public bool m_Dragging = false;

    bool m_InputsEnabled = true;
    private void Start()
    {
        m_Components.Add(new InteractableObject[0]);
        m_Components.Add(new InteractableObject[0]);
        m_Components.Add(new InteractableObject[0]);
        m_Components.Add(new InteractableObject[0]);
        m_Components.Add(new InteractableObject[0]);
    }



    void Update()
    {
        if (!m_InputsEnabled) return;

        CaptureMouseStates();
        m_Dragging = false;

        // Finger 0's flags always go to the character-selection camera, whatever that finger is
        // touching.
        App._Instance.m_CharSelectionR.CameraProcess(down[0], hold[0], up[0]);

        // A slot with an empty array or null passes the finger's flags to the main camera for
        // panning; a slot holding components instead lets the camera follow the dragged object
        // toward the screen edges.
        for (int i = 0; i < m_Components.Count; i++)
        {
            if (m_Components[i] != null)
            {
                if(m_Components[i].Length == 0)
                {
                    App._Instance.m_Camera.CameraProcess(down[i], hold[i], up[i],i);
                    m_Dragging = true;
                }
                else
                {
                    App._Instance.m_Camera.ProcessDragToEgdes();
                }
            }
            else 
            {
                App._Instance.m_Camera.CameraProcess(down[i], hold[i], up[i], i); 
            }
        }
    }

    public void EnableInputs(bool value)
    {
        m_InputsEnabled = value;
    }

    void CaptureMouseStates()
    {
        // While the pointer is over a UI element nothing is read, so the flags and held objects
        // from the previous frame stay as they were.
        if (EventSystem.current.IsPointerOverGameObject()) return;

        if (Input.touchCount == 0)
        {
            for (int i = 0; i < down.Count; i++)
            {
                down[i] = false;
                hold[i] = false;
                up[i] = false;
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                var t = Input.GetTouch(i);
                m_MousePos[t.fingerId] = t.position;

                // A Canceled touch leaves all three flags false here but still releases its object
                // below.
                down[t.fingerId] = t.phase == TouchPhase.Began;
                hold[t.fingerId] = (t.phase == TouchPhase.Moved) || (t.phase == TouchPhase.Stationary);
                up[t.fingerId] = t.phase == TouchPhase.Ended;

                switch (t.phase)
                {
                    case TouchPhase.Began:
                        MouseDown(t.fingerId);
                        break;
                    case TouchPhase.Moved:
                        MouseHold(t.fingerId);
                        break;
                    case TouchPhase.Stationary:
                        MouseHold(t.fingerId);
                        break;
                    case TouchPhase.Ended:
                        MouseUp(t.fingerId);
                        break;
                    case TouchPhase.Canceled:
                        MouseUp(t.fingerId);
                        break;
                }
            }

        }
    }

  
    /// <summary>
    /// True when the most recent touch, or the mouse when there are no touches, lies in the bottom
    /// 30% of the screen; on a 1000-pixel-tall screen, y = 250 gives 0.25 and returns true.
    /// </summary>
    public bool IsInGUIArea()
    {
        Vector3 v = Input.mousePosition;

        if(Input.touchCount > 0)
        {
            v = Input.GetTouch(Input.touchCount-1).position;
        }

        float screenFraction = v.y / Screen.height;
        return screenFraction < 0.3f;
    }

    /// <summary>
    /// Same bottom-30% test for a world position, projected through the character-selection camera
    /// when inGUI is true and through the main camera otherwise.
    /// </summary>
    public bool IsInGUIArea(Vector3 WorlsPos,bool inGUI)
    {
        Vector3 v = Camera.main.WorldToScreenPoint(WorlsPos);
        Vector3 guiV = App._Instance.m_CharSelectionR.m_Camera.WorldToScreenPoint(WorlsPos);
        float screenFraction = v.y / Screen.height;
        float guiScreenFraction = guiV.y / Screen.height;
        return inGUI ? guiScreenFraction <0.3f : screenFraction < 0.3f;
    }

    bool MouseDown(int index)
    {
       
        // Presses in the bottom band while the character selection is open are cast through its
        // camera, so objects shown there can be picked; the band test uses the most recent touch,
        // which need not be this finger's.
        if (IsInGUIArea() && App._Instance.m_CharSelectionR.m_Opened)
        {
            m_Ray = App._Instance.m_CharSelectionR.m_Camera.ScreenPointToRay(m_MousePos[index]);
        }
        else
        {
            m_Ray = Camera.main.ScreenPointToRay(m_MousePos[index]);
        }

        m_Hit = Physics2D.GetRayIntersection(m_Ray);
        if (m_Hit.collider == null) return false;

        // Locked entries play their unlock animation and then carry on like any other hit.
        if (m_Hit.collider.name.Contains("UserLock"))
        {
            m_Hit.collider.GetComponent<UnlockCharacter>().PlayUnlockAni();
        }

        m_CurrentObject[index] = m_Hit.collider.gameObject;

      
        m_Components[index] = m_CurrentObject[index].GetComponents<InteractableObject>();

        // A hit without InteractableObject leaves the empty array in the slot, so Update treats
        // this finger as a camera drag.
        if (m_Components[index].Length == 0)
        {
            m_CurrentObject[index] = null;
            return false;
        }

        if (m_CurrentObject[index] != null)
        {
            for (int i = 0; i < m_Components[index].Length; i++)
            {
                if(m_Components[index][i].enabled)
                    m_Components[index][i].ActionDown(m_MousePos[index]);
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the position in the current touch list, not the fingerId, of the first touch whose
    /// main-camera ray hits g, or 0 when none does.
    /// </summary>
    public int GetDraggID(GameObject g)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            m_Ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
            m_Hit = Physics2D.GetRayIntersection(m_Ray);
            if (m_Hit.collider != null)
            {
                if(m_Hit.collider.gameObject == g)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Calls ActionUp on every enabled component, then sets the slot to null so this finger does
    /// nothing more until it presses again; always returns false.
    /// </summary>
    bool MouseUp(int index)
    {
        if (m_CurrentObject[index] == null) return false;

        if (m_Components[index].Length == 0) return false;

        // An ActionUp may release this finger itself (a floor switch calls ForceUpAll), which
        // clears the slot: the loop then stops.
        for (int i = 0; m_Components[index] != null && i < m_Components[index].Length; i++)
        {
            if (m_Components[index][i].enabled)
                m_Components[index][i].ActionUp(m_MousePos[index]);
        }

        m_Components[index] = null;
        m_CurrentObject[index] = null;
        return false;
    }

    /// <summary>
    /// Runs every frame the finger moves or stays still and forwards its latest position to
    /// ActionStay.
    /// </summary>
    bool MouseHold(int index)
    {
        if (m_CurrentObject[index] == null) return false;

        if (m_Components[index].Length == 0) return false;

        for (int i = 0; i < m_Components[index].Length; i++)
        {
            if (m_Components[index][i].enabled)
                m_Components[index][i].ActionStay(m_MousePos[index]);
        }

        return true;
    }

    /// <summary>
    /// Attaches g to the most recent touch without a raycast, so an object chosen elsewhere can be
    /// dragged at once; needs at least one active touch. The fingerId is read before
    /// CaptureMouseStates refreshes m_MousePos, which then supplies the position passed to
    /// ActionDown.
    /// </summary>
    public void ForceObjectDown(GameObject g)
    {
        
        var fingerId = Input.GetTouch(Input.touchCount - 1).fingerId;

        CaptureMouseStates();

        m_CurrentObject[fingerId] = g;

        m_Components[fingerId] = m_CurrentObject[fingerId].GetComponents<InteractableObject>();

        if (m_CurrentObject[fingerId] != null)
        {
            for (int i = 0; i < m_Components[fingerId].Length; i++)
            {
                if (m_Components[fingerId][i].enabled)
                    m_Components[fingerId][i].ActionDown(m_MousePos[fingerId]);
            }
        }

        m_Dragging = true;
    }

    /// <summary>
    /// Releases whatever each active touch holds and clears its flags, so no press, hold or release
    /// is seen for those fingers until CaptureMouseStates runs again.
    /// </summary>
    public void ForceUpAll()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var t = Input.GetTouch(i);
            m_MousePos[t.fingerId] = t.position;

            down[t.fingerId] = false;
            hold[t.fingerId] = false;
            up[t.fingerId] = false;
            MouseUp(t.fingerId);
        }
    }
}
