/*
 * A SnapperHolder that snaps only when the released Snapper is within m_MinDistance of the holder;
 * farther releases do nothing. Its Down handler also turns ordering back on and clears
 * m_HoldingObject before the base release steps.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class SnapperHolderDistance : SnapperHolder
{
    public float m_MinDistance = 1f;

    protected override void SnapDelegate(Snapper go, bool withsound = true)
    {
        // Measured in 2D, so z is ignored. For example, holder (0,0) and object (0.6,0.8) are
        // exactly 1 apart and still snap at the default.
        if (Vector2.Distance(transform.position, go.transform.position) > m_MinDistance)
        {
            return;
        }

        go.GetComponent<GravityObject>().EnableGravity(false);
        go.EnableOrder(false);
        m_HoldingObject = true;

        MoveToHolder(go.gameObject, go.m_Offset + m_MyOffset, withsound);

        go.AddEvent(ActionType.Down, gameObject,
        () =>
        {
            go.EnableOrder(true);
            m_HoldingObject = false;
            OnReleased(go.gameObject);
            RemoveSnapDelegate(go);
            OnTriggerEnter2D(go.GetComponent<Collider2D>());
        });

        m_SnapObject = go;
        if (m_SnapObject != null)
        {
            m_SnapObject.m_Parent = this;
        }
    }
}
