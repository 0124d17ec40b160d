/*
 * Makes an object follow the main camera each frame on X, Y or both, with offsets, but only while
 * camera movement is enabled. Axes it does not follow keep their starting values. x is clamped to
 * the current floor rect's horizontal span.
 */
using UnityEngine;

public class CameraAlign : MonoBehaviour
{
    public AllignType m_AllignType = AllignType.X;
    public float m_OffsetX;
    public float m_OffsetY;

    private Vector3 m_Position;
    private Transform m_Transform;
    private Transform m_Camera;

    void Start()
    {
        m_Transform = transform;
        // Caching the start position is what keeps the unfollowed axes fixed.
        m_Position = m_Transform.position;

        if (Camera.main != null)
            m_Camera = Camera.main.transform;
    }

    void Update()
    {
        Allign();
    }

    void Allign()
    {
        if (Camera.main == null)
            return;
        // Fetches the camera later if none existed at Start.
        if (m_Camera == null)
            m_Camera = Camera.main.transform;

        if(App._Instance.m_Camera.m_EnabledMovement)
        {
            switch (m_AllignType)
            {
                case AllignType.All:
                    m_Position.x = m_Camera.position.x + m_OffsetX;
                    m_Position.y = m_Camera.position.y + m_OffsetY;
                    ClampPosition(ref m_Position);
                    m_Transform.position = m_Position;
                    break;
                case AllignType.X:
                    m_Position.x = m_Camera.position.x + m_OffsetX;
                    ClampPosition(ref m_Position);
                    m_Transform.position = m_Position;
                    break;
                case AllignType.Y:
                    m_Position.y = m_Camera.position.y + m_OffsetY;
                    ClampPosition(ref m_Position);
                    m_Transform.position = m_Position;
                    break;
            }
        }

        
    }

    void ClampPosition(ref Vector3 pos)
    {
        Rect allowedRect = App._Instance.m_Camera.GetCurrentFloorRect();
        // Only x is clamped, even in the All and Y modes. Example: a rect with x -10 and width 20
        // keeps x within -10 to 10.
        pos.x = Mathf.Clamp(pos.x, allowedRect.x, allowedRect.x + allowedRect.width);
    }
}
