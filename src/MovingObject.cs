/*
 * Lets an interactable object be dragged with the pointer. On press it records the offset between
 * pointer and object and starts easing that offset toward a pick offset. On each held frame it
 * places the object at the pointer minus that offset, depth-ordered on the Selected layer if
 * allowed. On release it clears the offset and reorders the object on the Idle layer. m_CanDrag
 * gates all three steps.
 */
using UnityEngine;
public class MovingObject : InteractableObject
{
    public bool m_LockPickPosition;

    [HideInInspector]
    public bool m_IsDraggable;
    public Vector3 m_StartDragOffset;

    public bool m_CanBeHolding = true;
    public bool m_CanBeDraggingByTriggers = true;
    public bool m_CanDrag = true;
    public bool m_CanOrderWhileDragging = true;
    public Vector3 m_PickOffset = new Vector3(0, 0.2f, 0);

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        if (!m_CanDrag)
            return;

        m_IsDraggable = true;
        m_StartDragOffset = Camera.main.ScreenToWorldPoint(mousePosition) - transform.position;
        // With the lock, the offset eases to m_PickOffset, so the object ends at the pointer minus
        // (0, 0.2, 0) by default. Otherwise it eases to the offset minus m_PickOffset, which lifts
        // the object 0.2 above where it was grabbed.
        if (m_LockPickPosition)
            TweenStartDragOffset.Begin(gameObject, .2f, m_StartDragOffset, m_PickOffset);
        else if (m_PickOffset != Vector3.zero) TweenStartDragOffset.Begin(gameObject, .2f, m_StartDragOffset, (m_StartDragOffset + m_PickOffset * -1));
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        if (!m_CanDrag)
            return;
        m_IsDraggable = false;
        if (m_CanOrder)
            OrderObject(ZLayer.Idle);
        m_StartDragOffset = Vector3.zero;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        ProcessMovement(mousePosition);
    }

    //Enable/disable dragging by trigger for multi-component objects 
    public void EnableDraggingByTriggers(bool value)
    {
        // GetComponents also returns this component, so every MovingObject on the GameObject gets
        // the same flag.
        MovingObject[] _movingObjects = gameObject.GetComponents<MovingObject>();
        for (int i = 0; i < _movingObjects.Length; i++)
        {
            _movingObjects[i].m_CanBeDraggingByTriggers = value;
        }
        m_CanBeDraggingByTriggers = value;
    }


    public virtual void ApplyDownOffset()
    {
        if (m_LockPickPosition)
            transform.position += m_StartDragOffset;
        else transform.position += m_PickOffset;
    }

    protected virtual void ProcessMovement(Vector3 mousePosition)
    {
        if (!m_CanDrag)
            return;
        //Substract characteristic vector to avoid snapping to the cursor position
        Vector3 _pos = Camera.main.ScreenToWorldPoint(mousePosition)-m_StartDragOffset;
        Debug.DrawLine(_pos, _pos + Vector3.up, Color.blue) ;
        if (m_CanOrderWhileDragging)
            transform.position = GetOrderedPosition(_pos, ZLayer.Selected, m_Floor);
        else transform.position = _pos;
    }
}
