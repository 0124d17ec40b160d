/*
 * An object a SnapperHolder can take. Pressing, holding and releasing work as for any
 * InteractableObject; the holders register their handlers on it. m_InTrigger counts the holders
 * that took it as a candidate, m_Offset is added to the holder's own offset when it is placed, and
 * m_Parent is the holder it sits in, or null. Ordering is switched through IOrdered.
 */
using UnityEngine;

public class Snapper : InteractableObject, IOrdered
{
    [HideInInspector]
    public int m_InTrigger;
    public Vector3 m_Offset;
    [HideInInspector]
    public SnapperHolder m_Parent;
}
