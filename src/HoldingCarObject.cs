/*
 * Surface that carries dragged objects. A GravityObject that is being pressed and may be held is
 * tracked when it enters the trigger, and its release event then seats it on the holder line.
 * MoveToHold turns off the object's gravity and ordering, tweens it into place and parents it
 * here. It also registers a press event that restores both and returns the object to the current
 * floor. Leaving the trigger before release drops the tracking and the release hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoldingCarObject : MonoBehaviour {

    public float m_OffsetY;
    public float m_Offset;
    public float m_Width = 1;
    public List<MovingObject> m_HoldingObjects = new List<MovingObject>();

    void Start() {

    }

    void OnTriggerEnter2D(Collider2D c) {
        if (!CanAddObject(c.gameObject))
            return;

        GravityObject go = c.GetComponent<GravityObject>();
        m_HoldingObjects.Add(go);
        // The hook is keyed by this GameObject, so OnTriggerExit2D can remove it with the same
        // key.
        go.AddEvent(ActionType.Up, gameObject, delegate {
            MoveToHold(go);
        });


    }

    public bool CanAddObject(GameObject g) {
        GravityObject go = g.GetComponent<GravityObject>();
        if (go == null)
            return false;
        // Rejects the object this holder is attached to, so a carrier cannot hold itself.
        if (!go.m_Pressed || !go.m_CanBeHolding || go.transform == transform.parent)
            return false;
        return true;

    }

    public void MoveToHold(GravityObject go) {

        go.EnableGravity(false);
        go.EnableOrder(false);
        go.m_IsHolding = true;
        MoveToHolder(go.gameObject);

        go.AddEvent(ActionType.Down, gameObject, delegate {
            go.EnableGravity(true);
            go.EnableOrder(true);
            go.m_IsHolding = false;
            MoveOutOfHolder(go.gameObject);
        });
    }

    void OnTriggerExit2D(Collider2D c) {
        GravityObject go = c.GetComponent<GravityObject>();

        if (go == null)
            return;
        if (!go.m_CanBeHolding)
            return;

        if (m_HoldingObjects.Contains(go))
            m_HoldingObjects.Remove(go);

        c.GetComponent<GravityObject>().RemoveEvent(ActionType.Up, gameObject);
    }

    void MoveToHolder(GameObject g) {
        RandomGroundPosition rgp = GetComponent<RandomGroundPosition>();

        Vector3 desiredPosition = Vector3.zero;
        // Aligns the object's bottom centre with the holder line, clamped to the holder width
        // shifted by m_Offset.
        desiredPosition.x = Mathf.Clamp(g.transform.position.x - g.GetComponent<ObjectBottom>().m_Center.x, transform.position.x - m_Width / 2 + m_Offset, transform.position.x + m_Width / 2 + m_Offset);
        desiredPosition.y = transform.position.y + m_OffsetY - g.GetComponent<ObjectBottom>().m_Center.y;

        float min = transform.position.x - m_Width / 2;
        float max = transform.position.x + m_Width / 2;

        // Depth runs from 1 at the left edge to 0 at the right, without the m_Offset shift: for a
        // holder at x 0 with width 1, an object at -0.5 gets a z 0.1 below the holder's, and one
        // at 0.5 gets the same z.
        float deltaZ = (max - desiredPosition.x) / (max - min);

        desiredPosition.z = transform.position.z - 0.1f * deltaZ;

        TweenPosition.Begin(g, 0.3f, desiredPosition, g.transform.position);

        g.transform.SetParent(this.transform);

    }

    void MoveOutOfHolder(GameObject g) {
        g.transform.SetParent(App._Instance.m_Camera.GetCurrentFloorObject().transform);
    }

    void OnDrawGizmos() {
        Vector3 min = transform.position - new Vector3(m_Width / 2, 0, 0) + new Vector3(m_Offset, 0, 0);
        Vector3 max = transform.position + new Vector3(m_Width / 2, 0, 0) + new Vector3(m_Offset, 0, 0);
        min.y = transform.position.y + m_OffsetY;
        max.y = transform.position.y + m_OffsetY;
        Gizmos.DrawLine(min, max);
    }
}
