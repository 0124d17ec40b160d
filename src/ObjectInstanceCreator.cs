/*
 * Turns a pressed object into a spawner. On its first press it leaves a copy in its place, and the
 * pressed object itself becomes a loose instance with ordering and gravity enabled.
 */
using UnityEngine;

public class ObjectInstanceCreator : InteractableObject
{
    public bool m_ResetRotation;

    [HideInInspector]
    public bool m_Dublicated;
    protected ObjectInstanceLimiter m_Parent;

    public override void ActionDown(Vector3 mousePosition)
    {
        if (!m_Dublicated)
            CreateInstance();
        base.ActionDown(mousePosition);
    }

    protected virtual void CreateInstance()
    {
        // The copy is made before m_Dublicated is set, so it keeps false and spawns again when
        // pressed. The original is the one registered with the parent's limiter.
        GameObject _copy = Instantiate(gameObject, gameObject.transform.position, gameObject.transform.rotation);
        _copy.name = gameObject.name;
        _copy.transform.SetParent(gameObject.transform.parent);
        _copy.GetComponent<GravityObject>().m_IsDraggable = false;

        if (m_ResetRotation)
            transform.localRotation = Quaternion.identity;

        if (m_Parent == null) 
            m_Parent = transform.parent.GetComponent<ObjectInstanceLimiter>();
        m_Parent.AddInstance(gameObject);
        
        m_Dublicated = true;
        
        EnableOrder(true);
        GetComponent<GravityObject>().EnableGravity(true);
    }
}
