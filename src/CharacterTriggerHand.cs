/*
 * A hand trigger that also clears the body trigger's mount when its own mount is removed. When the
 * hand holds a shop cart, a released object goes into the cart's hold instead of replacing the
 * cart.
 */
using UnityEngine;

public class CharacterTriggerHand : CharacterTrigger
{
    private CharacterTrigger m_BodyTrigger;

    protected override void Start()
    {
        base.Start();

    }

    public override void RemoveCurrentMount(MountRefactor nextMount = null, bool callFromSelf = true)
    {
        // Only the body trigger's mount is cleared; the other hand keeps its mount.
        base.RemoveCurrentMount(nextMount,true);

        if (m_BodyTrigger == null)
        {
            m_BodyTrigger = m_Parent.m_BodyTrigger;
        }

        // False is passed so the body does not clear the hands again in turn.
        if (callFromSelf)
        {
            m_BodyTrigger.RemoveCurrentMount(null, false);
            m_BodyTrigger.m_MountedObject = null;
        }
    }

    protected override void OnTriggerEnter2D(Collider2D c)
    {
        if (m_Parent.m_Pressed)
            return;

        MountRefactor[] all_mounts = c.GetComponents<MountRefactor>();
        for (int i = 0; i < all_mounts.Length; i++)
        {
            MountRefactor target = all_mounts[i];
            if (target.m_Pressed && m_AvailableTypes.Contains(target.m_Type))
            {
                if (target.GetComponent<ArmsUpMount>())
                {
                    m_HandTarget = target;

                }
                if (target.GetComponent<AnimatingMount>() && m_Parent.m_LockedAnimation)
                {
                    Debug.Log("cant add on locked");
                    continue;
                }
                target.AddEvent(ActionType.Up, gameObject, delegate {
                    // With a cart in hand, the released object is added to the cart's hold list
                    // and moved there, and the cart stays mounted.
                    if (IsHoldingShopBag())
                    {
                        MoveToShopBag(target.gameObject);
                    }
                    else
                    {
                        RemoveCurrentMount(target);
                        MountObject(target);

                        target.AddEvent(ActionType.Down, gameObject, delegate {
                            ReleaseObject(target);
                        }, 3);

                        if (target.GetComponent<ArmsUpMount>() && this.transform.Find("Hand"))
                            this.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = true;
                    }
                    
                });
            }
        }
    }
    
    private bool IsHoldingShopBag()
    {
        return m_MountedObject != null && m_MountedObject.GetComponent<ShopCart>() != null;
    }
    
    private void MoveToShopBag(GameObject g)
    {
        // The cart must have a "HoldParent" child with a HoldingObject component.
        HoldingObject holdingObject = m_MountedObject.transform.Find("HoldParent").GetComponent<HoldingObject>();
        // Both the list entry and MoveToHold use the object's GravityObject component.
        holdingObject.m_HoldingObjects.Add(g.GetComponent<GravityObject>());
        holdingObject.MoveToHold(g.GetComponent<GravityObject>());
    }

}
