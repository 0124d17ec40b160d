/*
 * Remembers which character is snapped into the chair and clears it on release, in addition to the
 * base snapping.
 */
using UnityEngine;

public class ChairDryer : AnimationSnapper {

    public Character m_Character;

    public override void OnSnapped(GameObject g)
    {
        m_Character = g.GetComponent<Character>();
        base.OnSnapped(g);
    }

    public override void OnReleased(GameObject g)
    {
        m_Character = null;
        base.OnReleased(g);
    }
}
