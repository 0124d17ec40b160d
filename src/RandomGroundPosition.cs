/*
 * Defines a rectangle centred at the object's position plus m_Center, m_Width wide and m_Height
 * tall, and returns random X or Y coordinates inside it; the orange gizmo draws its two half-axes
 * in the editor.
 */
using UnityEngine;

public class RandomGroundPosition : MonoBehaviour
{
    public Vector3 m_Center;
    public float m_Width;
    public float m_Height = 0.5f;

    public float GetRandomHeight(float hitpointY)
    {
        // Example: transform y 0, centre y 0 and height 0.5 give a range of -0.25 to 0.25.
        float max = transform.position.y + m_Center.y + m_Height / 2f;
        float min = transform.position.y + m_Center.y - m_Height / 2f;

        // Caps the upper bound at the hit point, so in the example above a hit point of 0.1
        // narrows the range to -0.25 to 0.1.
        if (hitpointY < max)
        {
            max = hitpointY;
        }

        return Random.Range(min, max);
    }

    public float GetRandomHeight()
    {
        float max = transform.position.y + m_Center.y + m_Height / 2f;
        float min = transform.position.y + m_Center.y - m_Height / 2f;

        return Random.Range(min, max);
    }

    public float GetRandomWidth()
    {
        // Example: position x 2, centre x 0 and width 4 give a range of 0 to 4.
        float max = transform.position.x + m_Center.x + m_Width / 2f;
        float min = transform.position.x + m_Center.x - m_Width / 2f;

        return Random.Range(min, max);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center + Vector3.up * m_Height / 2f);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center - Vector3.up * m_Height / 2f);

        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center + Vector3.right * m_Width / 2f);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center - Vector3.right * m_Width / 2f);
    }
}
