/*
 * When the cone is taken, a copy stays in its place as a fresh cone. The copy is not draggable, is
 * named stay, has its layers and sprinkles hidden and its count set to zero. The original is
 * registered with the limiter and gets ordering and gravity.
 */
using UnityEngine;

public class IceCreamInstanceCreator : ObjectInstanceCreator
{       
    protected override void CreateInstance()
    {
        var copy = Instantiate(gameObject, gameObject.transform.position, gameObject.transform.rotation);
        copy.name = gameObject.name;
        copy.transform.SetParent(gameObject.transform.parent);
        copy.GetComponent<GravityObject>().m_IsDraggable = false;
        if (m_ResetRotation)
            transform.localRotation = Quaternion.identity;
        if (m_Parent == null)
            m_Parent = transform.parent.GetComponent<ObjectInstanceLimiter>();
        m_Parent.AddInstance(gameObject);
        m_Dublicated = true;
        EnableOrder(true);
        GetComponent<GravityObject>().EnableGravity(true);    
        copy.GetComponent<IceCream>().Init();
        copy.GetComponent<IceCream>().RemoveIceCream();
        copy.GetComponent<IceCream>().RemoveSift();
        var collider = copy.GetComponents<BoxCollider2D>()[1];
        collider.size -= new Vector2(0f, 0.12f * copy.GetComponent<IceCream>().m_Count);
        collider.offset -= new Vector2(0f, 0.06f * copy.GetComponent<IceCream>().m_Count);
        copy.GetComponent<IceCream>().m_Count = 0;
        copy.name = "stay";
    }
}
