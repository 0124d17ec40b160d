/*
 * Turns a click into pitch. The hit point is projected onto the segment from m_Lowest to
 * m_Highest, and the resulting 0 to 1 factor maps linearly to a pitch of 0.5 to 2 before the base
 * class plays the sound.
 */
using UnityEngine;

public class Synthesizer : SoundObject
{
    public Transform m_Lowest;
    public Transform m_Highest;

    protected override void Start()
    {
        base.Start();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        Ray ray = Camera.main.ScreenPointToRay(mousePosition);
        RaycastHit2D hit = Physics2D.GetRayIntersection(ray);

        float factor = GetPointFactor(m_Lowest.position, m_Highest.position, hit.point);
        m_Source.pitch = Mathf.Lerp(0.5f, 2f, factor);

        base.ActionClick(mousePosition);
    }

    float GetPointFactor(Vector3 A, Vector3 B, Vector3 P)
    {
        Vector3 AP = P - A;
        Vector3 AB = B - A;

        float ab2 = AB.x * AB.x + AB.y * AB.y;
        float ap_ab = AP.x * AB.x + AP.y * AB.y;
        // Projection of AP onto AB using x and y only. For example, A(0,0), B(4,0) and P(1,3) give
        // 4/16 = 0.25; points beyond either end clamp to 0 or 1.
        float t = ap_ab / ab2;

        return Mathf.Clamp(t, 0.0f, 1.0f);
    }
}
