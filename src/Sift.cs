/*
 * While held, casts a 0.5-unit ray downward from just below the particle emitter against
 * m_MaskWater and adds this sift's colour to the IceCream it hits. m_SiftAdded and m_LastHit limit
 * this to once per ice cream: once the ray hits a different collider, the flag clears and the next
 * ice cream gets the colour.
 */
using UnityEngine;

public class Sift : Tomato
{
    #region private members     
    private bool m_SiftAdded;
    private IceCream m_LastHit;
    #endregion

    #region public members    
    public LayerMask m_MaskWater;
    public Color m_Color;
    #endregion

    #region public methods    
    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        // The ray starts 0.25 units below the particles.
        var hit = Physics2D.Raycast(m_Particles.transform.position + Vector3.up * -0.25f, Vector3.up * -1, 0.5f, m_MaskWater);

        if (hit.collider != null)
        {
            var iceCream = hit.collider.GetComponent<IceCream>();

            if (iceCream != null && !m_SiftAdded)
            {
                iceCream.AddSift(m_Color);
                m_SiftAdded = true;
                m_LastHit = iceCream;
            }

            // Checked after the add, so the same ice cream keeps the flag set; a different ice
            // cream, or a hit with no IceCream, clears it.
            if (m_LastHit != iceCream)
            {
                m_SiftAdded = false;
            }
        }
    }
    #endregion

    #region Time Based

    #endregion
}
