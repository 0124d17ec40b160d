/*
 * Drops one sweet per cycle. A click clones the hidden SweetsReference child; the clone tweens
 * out, then plays its animation and turns ordering on. The box ignores further clicks until that
 * sweet is pressed, which sets m_CanCreate again.
 */
using UnityEngine;

public class SweetsBox : InteractableObject
{
    GameObject m_SweetsReference;

    [HideInInspector]
    public bool m_CanCreate = true;

    protected override void Start()
    {
        // Requires a child named SweetsReference.
        m_SweetsReference = transform.Find("SweetsReference").gameObject;
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        if (m_CanCreate)
        {
            App._Instance.m_Sounds.PlayOneShot(SoundType.NuttsMachine);
            CreateSweets();
            m_CanCreate = false;
        }
        
        base.ActionClick(mousePosition);
    }

    void CreateSweets()
    {
        // The clone starts in the reference's inactive state and is activated last, after its
        // callbacks are attached.
        GameObject g = Instantiate(m_SweetsReference, m_SweetsReference.transform.position, Quaternion.identity);
        g.transform.SetParent(transform);
        g.GetComponent<TweenLocalPosition>().onFinished = () =>
        {
          g.GetComponent<Animation>().Play();
          g.GetComponent<OrderedObject>().EnableOrder(true);
        };

        g.GetComponent<GravityObject>().AddEvent(ActionType.Down, gameObject,
        ()=> {
            m_CanCreate = true;
        });
        g.SetActive(true);
    }
}
