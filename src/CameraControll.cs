/*
 * Pans the camera horizontally from mouse or touch drags, keeps it inside the horizontal bounds
 * and lets it glide on after release, and moves it between floors stacked vertically.
 * CameraProcess runs during a drag and Update adds the glide afterwards. Both rely on
 * LimitPosition, and they share m_Diference, m_DragPower and m_WasDown. Floor changes go through
 * SwitchFloor, which tweens the camera and the elevator collider, locks input until the move ends
 * and keeps only the current floor's object active. Init must run before any drag, because it sets
 * up the camera and the screen ratio.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class CameraControll : MainComponent
{
    /// <summary>
    /// Pair of door tweens for one floor; Play(false) closes them and Play(true) opens them.
    /// </summary>
    [Serializable]
    public struct DoorTweens
    {
        public TweenLocalPosition d1;
        public TweenLocalPosition d2;
    }

    Camera m_Camera;
    private bool m_WasDown;

    public bool m_EnabledMovement = true;

    public float m_MoveSpeed = 10f;

    public Vector3 m_CameraStartPosition;
    public Vector3 m_StartDragPosition;
    public Vector3 m_Diference;
    /// <summary>
    /// Screen width over height, taken once in Init; orthographicSize times this value is half the
    /// visible world width.
    /// </summary>
    float m_CameraRatio;

    public float m_DragPower;
    /// <summary>
    /// Holds the last 30 absolute "Mouse X" samples, which are averaged into m_DragPower.
    /// </summary>
    List<float> m_DragPowerList = new List<float>(30);
    public float m_MinX;
    public float m_MaxX;

    public float m_SoftOffset;
    /// <summary>
    /// Seconds spent on each floor; only floors 0 to 3 are counted.
    /// </summary>
    public float[] m_TimeSpentOnFloor = new float[4];

    TweenPosition m_Tween;
    public TweenLocalPosition m_ElevatorCollider;

    public List<DoorTweens> m_DoorTweens;

    public List<Rect> m_FloorRects;
    public List<GameObject> m_FloorObjects;
    public int m_CurrentFloor;

    #region Script flow

    public override void Init()
    {
        m_Camera = Camera.main;

        // Multiplying by 1f forces float division.
        m_CameraRatio = ((1f*Screen.width)/Screen.height);

        FastElevatorSwitch( m_CurrentFloor );

        // FastElevatorSwitch has just activated the current floor, so this loop hides every other
        // floor.
        for (int i = 0; i < m_FloorObjects.Count; i++)
        {
            if (m_CurrentFloor != i)
            {
                DeactivateLastFloor(i);
            }
        }
    }

    void Update()
    {
        // While movement is disabled, neither floor time nor glide advances.
        if(!m_EnabledMovement)
            return;

        switch (m_CurrentFloor)
        {
            case 0:
                m_TimeSpentOnFloor[0] += Time.deltaTime;
                break;
            case 1:
                m_TimeSpentOnFloor[1] += Time.deltaTime;
                break;
            case 2:
                m_TimeSpentOnFloor[2] += Time.deltaTime;
                break;
            case 3:
                m_TimeSpentOnFloor[3] += Time.deltaTime;
                break;
        }		

        // Glide after release: the camera keeps moving by the last drag offset. When it is inside
        // the bounds, the power is divided by 1.15 each frame, so a power of 1 falls below 0.01
        // after about 33 frames.
        if (!m_WasDown && m_DragPower > 0.01f)
        {
            // If the view is past the bounds, for example after a soft drag, it springs back at
            // half rate under the hard limit, and the power does not decay until it is back
            // inside.
            if (IsOutOfScreen(m_Camera.transform.position - m_Diference))
            {
                float d = Vector2.Distance(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, false));
                m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, false), d*m_MoveSpeed*Time.deltaTime / 2.0f);
            } 
            else
            {
                m_WasDown = false;
                m_DragPower /= 1.15f;
                float d = Vector2.Distance(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, false));
                m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, false), d*m_MoveSpeed*Time.deltaTime * m_DragPower);
            }
        }
    }

    #endregion

    #region Camera movement

    /// <summary>
    /// A press stores the world point under the pointer. Holding computes a horizontal-only offset
    /// from that point and moves the camera against it. A release ends the drag, and Update then
    /// handles the glide.
    /// </summary>
    public void CameraProcess(bool down, bool hold, bool up, int touchID = -1)
    {
        if(!m_EnabledMovement)
            return;

        // Drags are ignored while the pointer is over the GUI with character selection open, and
        // clearing m_WasDown stops a drag already under way.
        if(App._Instance.m_Inputs.IsInGUIArea() && App._Instance.m_CharSelectionR.m_Opened)
        {
            m_WasDown = false;
            return;
        }

        if (down)
        {
            m_DragPowerList.Clear();
            m_DragPower = 0f;

            if(App._Instance.m_Inputs.IsInGUIArea() && App._Instance.m_CharSelectionR.m_Opened)
                return;

            m_WasDown = true;

            if(touchID == -1)
            {
                // touchID -1 means mouse input; any other value is a finger id (InputProcess).
                m_CameraStartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);        
            }
            else
            {
                m_CameraStartPosition = Camera.main.ScreenToWorldPoint(App._Instance.m_Inputs.m_MousePos[touchID]);        
            }
        }

        if (hold)
        {
            if(App._Instance.m_Inputs.IsInGUIArea() && App._Instance.m_CharSelectionR.m_Opened)
            {
                m_DragPowerList.Clear();
                m_DragPower = 0f;
                return;
            }
            
            if (m_WasDown)
            {
                if(touchID == -1)
                {
                    m_Diference = m_Camera.ScreenToWorldPoint(Input.mousePosition) - m_CameraStartPosition;
                } 
                else
                {
                    m_Diference = m_Camera.ScreenToWorldPoint(App._Instance.m_Inputs.m_MousePos[touchID]) - m_CameraStartPosition;
                }

                // Sideways pointer speed is averaged over the last 30 samples and clamped to 0..1
                // below, which sets how long the glide lasts.
                AddDragPower(Mathf.Abs(Input.GetAxis("Mouse X")));
                m_DragPower = GetAvarageDragPower();

                m_Diference.y = 0f;
                m_Diference.z = 0f;

                m_DragPower = Mathf.Clamp01(m_DragPower);

                // The soft limit lets the view overshoot by m_SoftOffset while dragging. The step
                // is proportional to the distance left, so the movement eases in.
                float d = Vector2.Distance(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, true));
                m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, LimitPosition(m_Camera.transform.position - m_Diference, true), d*m_MoveSpeed*Time.deltaTime);
            }
        }

        if (up)
        {
            m_WasDown = false;
        }
    }

    public void ProcessDragToEgdes()
    {
        if (Input.mousePosition.x < Screen.width / 15f)
        {
            float d = 1f - (Input.mousePosition.x/(Screen.width / 15f));
            m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, LimitPosition(new Vector3(-Screen.width, m_Camera.transform.position.y, -10f), false), m_MoveSpeed * Time.deltaTime * d / 3f);
        }
        else if (Input.mousePosition.x > Screen.width - (Screen.width / 15f))
        {
            float d = 1f - ((Screen.width - Input.mousePosition.x) / (Screen.width / 15f));
            m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, LimitPosition(new Vector3(Screen.width, m_Camera.transform.position.y, -10f), false), m_MoveSpeed * Time.deltaTime * d / 3f);
        }
    }

    /// <summary>
    /// Clamps pos.x so the half-width of the view, orthographicSize times the ratio, stays within
    /// m_MinX..m_MaxX. With soft set, the view may overshoot by m_SoftOffset. For example, with
    /// size 5, ratio 16/9, m_MinX 0 and an offset of 2, x is clamped to at least 8.89 - 2 = 6.89.
    /// Only x is changed.
    /// </summary>
    public Vector3 LimitPosition(Vector3 pos, bool soft)
    {
        if( (pos.x - m_Camera.orthographicSize*m_CameraRatio + (soft ? m_SoftOffset : 0f)) < m_MinX)
        {
            pos.x = m_MinX + m_Camera.orthographicSize*m_CameraRatio - (soft ? m_SoftOffset : 0f);
        }
        if((pos.x + m_Camera.orthographicSize*m_CameraRatio - (soft ? m_SoftOffset : 0f)) > m_MaxX)
        {
            pos.x = m_MaxX - m_Camera.orthographicSize*m_CameraRatio + (soft ? m_SoftOffset : 0f);
        }

        return pos;
    }

    /// <summary>
    /// True when either edge of a view centred at pos lies past the hard bounds; the soft offset is
    /// not used here.
    /// </summary>
    public bool IsOutOfScreen(Vector3 pos)
    {
        return ((pos.x - m_Camera.orthographicSize*m_CameraRatio) < m_MinX || (pos.x + m_Camera.orthographicSize*m_CameraRatio) > m_MaxX);
    }

    #endregion

    #region Getters

    public GameObject GetCurrentFloorObject()
    {
        return m_FloorObjects[ m_CurrentFloor ];
    }

    public Rect GetCurrentFloorRect()
    {
        return m_FloorRects[ m_CurrentFloor ];
    }

    #endregion

    #region Debug Methods

    /// <summary>
    /// Draws each floor rect as an outline in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;

        for (int i = 0; i < m_FloorRects.Count; i++)
        {
            DrawRect(m_FloorRects[i]);
        }
    }

    private void DrawRect(Rect r)
    {
        Gizmos.DrawLine(new Vector3(r.x, r.y), new Vector3(r.x + r.width, r.y));
        Gizmos.DrawLine(new Vector3(r.x + r.width, r.y), new Vector3(r.x + r.width, r.y + r.height));
        Gizmos.DrawLine(new Vector3(r.x, r.y + r.height), new Vector3(r.x + r.width, r.y + r.height));
        Gizmos.DrawLine(new Vector3(r.x, r.y), new Vector3(r.x, r.y + r.height));
    }

    #endregion

    #region Floor

    /// <summary>
    /// Floors outside the range of m_FloorRects are ignored. Doors close on both the current and
    /// the target floor, and the target floor's doors reopen when the camera arrives. Any delay
    /// other than 0, including the default -1, becomes 0.7 seconds.
    /// </summary>
    public void ElevatorSwitchFloor(int floor, float delay = -1)
    {
        if(floor < 0 || floor > (m_FloorRects.Count-1))
        {
            Debug.Log("ret");
            return;
        }

        m_DoorTweens[m_CurrentFloor].d1.Play(false);
        m_DoorTweens[m_CurrentFloor].d2.Play(false);

        m_DoorTweens[floor].d1.Play(false);
        m_DoorTweens[floor].d2.Play(false);

        SwitchFloor(floor, delay != 0f ? 0.7f : 0f, delegate()
        {
            m_DoorTweens[floor].d1.Play(true);
            m_DoorTweens[floor].d2.Play(true);
        });
    }

    public void SwitchFloor(int floor, float delay, UITweener.OnFinished del)
    {
        // The character button is enabled when either the floor itself or the "unlock_all_floors"
        // entry is reported as unlocked.
        bool unlocked = !IAP.m_Instance.IsFloorLocked(floor) || !IAP.m_Instance.IsFloorLocked("unlock_all_floors");
        App._Instance.m_CharSelectionR.EnableButton(unlocked);

        bool closeWindow = false;
        if(App._Instance.m_CharSelectionR.m_Opened)
        {
            closeWindow = true;
            App._Instance.m_CharSelectionR.TogglePanel();
        }

        if (m_Tween == null)
        {
            m_Tween = Camera.main.GetComponent<TweenPosition>();
        }

        int lastFloor = m_CurrentFloor;
        m_CurrentFloor = Mathf.Clamp(floor, 0, m_FloorRects.Count - 1);
        // The target floor is shown before the trip starts, and the old floor stays active until
        // the tween ends.
        ActivateCurrentFloor(m_CurrentFloor);

        // When the camera is idle, it moves in two steps. First it aligns with the old floor over
        // `delay` seconds, or 0.7 seconds if the selection window had to close. Then it moves to
        // the new floor over 1 second. Input stays off until the second step finishes.
        if (!m_Tween.isActiveAndEnabled)
        {
            App._Instance.m_Inputs.ForceUpAll();
            App._Instance.m_Inputs.EnableInputs(false);
            m_Tween.from = m_Camera.transform.position;
            // Camera y is the floor rect's y plus orthographicSize, which puts the bottom of the
            // view on the floor's bottom edge.
            m_Tween.to = new Vector3(m_Camera.transform.position.x, m_FloorRects[lastFloor].y + m_Camera.orthographicSize, m_Camera.transform.position.z);
            m_Tween.duration = !closeWindow ? delay : 0.7f;

            m_Tween.onFinished = delegate()
            {
                m_Tween.from = m_Camera.transform.position;
                m_Tween.to = new Vector3(m_Camera.transform.position.x, m_FloorRects[m_CurrentFloor].y + m_Camera.orthographicSize, m_Camera.transform.position.z);
                m_Tween.delay = 0f;
                m_Tween.duration = 1f;
                m_Tween.onFinished = delegate()
                {
                    App._Instance.m_Inputs.EnableInputs(true);
                    DeactivateUnneededFloors();
                    if (del != null)
                        del();
                };
                m_Tween.Reset();
                m_Tween.enabled = true;
            };
        }
        else
        {
            m_Tween.from = m_Camera.transform.position;
            m_Tween.to = new Vector3(m_Camera.transform.position.x, m_FloorRects[m_CurrentFloor].y + m_Camera.orthographicSize, m_Camera.transform.position.z);
            m_Tween.delay = 0f;
            m_Tween.duration = 1f;

            m_Tween.onFinished = delegate()
            {
                App._Instance.m_Inputs.EnableInputs(true);
                DeactivateUnneededFloors();
                if (del != null)
                    del();
            };
        }

        m_Tween.Reset();
        m_Tween.enabled = true;

        // The 1-second delay matches the first camera step. The target y is floor times (floor 0
        // height + 0.5); with a height of 10, floor 2 gives 21.
        m_ElevatorCollider.delay = 1f;
        m_ElevatorCollider.from = m_ElevatorCollider.transform.localPosition;
        m_ElevatorCollider.to = new Vector3(m_ElevatorCollider.transform.localPosition.x, floor*m_FloorRects[0].height + floor*0.5f, m_ElevatorCollider.transform.localPosition.z);
        m_ElevatorCollider.Reset();
        m_ElevatorCollider.enabled = true;

        // Ordered objects riding in the elevator are given the new floor number.
        OrderedObject[] ords = m_ElevatorCollider.GetComponentsInChildren<OrderedObject>();

        foreach(var v in ords)
        {
            v.m_Floor = floor;
        }
    }

    /// <summary>
    /// Instant switch with no tweens. The camera part is skipped until Init has set m_Camera, but
    /// the doors and the collider are always placed.
    /// </summary>
    public void FastElevatorSwitch(int floor)
    {
        if(m_Camera != null)
        {
            DeactivateLastFloor(m_CurrentFloor);
            m_CurrentFloor = floor;
            ActivateCurrentFloor(m_CurrentFloor);
            m_Camera.transform.position = new Vector3(m_Camera.transform.position.x, m_FloorRects[m_CurrentFloor].y + m_Camera.orthographicSize, m_Camera.transform.position.z);
        }

        m_DoorTweens[floor].d1.Play(true);
        m_DoorTweens[floor].d2.Play(true);

        m_ElevatorCollider.transform.localPosition = new Vector3(m_ElevatorCollider.transform.localPosition.x, floor*m_FloorRects[0].height + floor*0.5f, m_ElevatorCollider.transform.localPosition.z);
    }

    /// <summary>
    /// Reading returns the current floor; setting starts an animated switch with no delay and no
    /// completion callback.
    /// </summary>
    public int m_Floor
    {
        get
        {
            return m_CurrentFloor;
        }
        set
        {
            this.SwitchFloor(value, 0f, null);
        }
    }

    public void SetFloorSide(bool right)
    {
        if(m_Camera == null)
        {
            // Before Init, the camera is found through the hierarchy: the grandparent's "Main
            // Camera" child.
            m_Camera = base.transform.parent.parent.Find("Main Camera").GetComponent<Camera>();
        }

        m_Camera.transform.localPosition = new Vector3(right ? 6f : -6f, m_Camera.transform.localPosition.y, m_Camera.transform.localPosition.z);
    }

    void ActivateCurrentFloor(int floor)
    {
        m_FloorObjects[floor].SetActive(true);
    }

    void DeactivateLastFloor(int floor)
    {
        m_FloorObjects[floor].SetActive(false);
    }

    void DeactivateUnneededFloors()
    {
        // Stores the "IgnoreCollider" flag as 1 each time a floor move finishes.
        PlayerPrefs.SetInt("IgnoreCollider", 1);

        for (int i = 0; i < m_FloorObjects.Count; i++)
        {
            m_FloorObjects[i].SetActive(m_CurrentFloor == i);
        }
    }
    #endregion

    #region DragPower

    void AddDragPower(float value)
    {


        // Once full, the window shifts left by one and the newest value goes into the last slot,
        // index 29.
        if (m_DragPowerList.Count >= 30)
        {
            for (int i = 0; i < m_DragPowerList.Count-1; i++)
            {
                m_DragPowerList[i] = m_DragPowerList[i+1];
            }

            m_DragPowerList[29] = value;
        }
        else
        {
            m_DragPowerList.Add(value);
        }
    }

    float GetAvarageDragPower()
    {
        float sum = 0f;
        for (int i = 0; i < m_DragPowerList.Count; i++)
        {
            sum += m_DragPowerList[i];
        }

        // An empty list divides by 1, so the result is 0.
        return ((sum / (m_DragPowerList.Count == 0f ? 1f : m_DragPowerList.Count)));
    }

    #endregion
}
