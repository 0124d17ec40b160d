/*
 * Describes a horizontal base segment placed m_Center away from the transform and m_Width wide.
 * Returns its left, center and right points.
 */
using UnityEngine;
public class ObjectBottom : MonoBehaviour
{
    public Vector3 m_Center;
    public float m_Width = 0.5f;

    public Vector3 GetRightSidePoint()
    {
        return transform.position + m_Center + Vector3.right * m_Width / 2;
    }
    public Vector3 GetLeftSidePoint()
    {
        return transform.position + m_Center - Vector3.right * m_Width / 2;
    }
    public Vector3 GetCenterPoint()
    {
        return transform.position + m_Center;
    }

    /// <summary>
    /// Index 0, 1 and 2 give left, center and right. Any other index returns Vector3.zero, which
    /// looks the same as a real point at the origin.
    /// </summary>
    public Vector3 GetPointByIndex(int i)
    {
        if (i == 0)
            return GetLeftSidePoint();
        if (i == 1)
            return GetCenterPoint();
        if (i == 2)
            return GetRightSidePoint();
        return Vector3.zero;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center + Vector3.right * m_Width / 2);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center - Vector3.right * m_Width / 2);
    }
}
