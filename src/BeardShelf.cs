/*
 * One shelf slot. A beard released onto it becomes currentBeard and marks the slot busy in the
 * controller. When that same beard leaves, the slot is freed, so the controller can place a
 * waiting beard.
 */
using UnityEngine;

public class BeardShelf : MonoBehaviour
{
    public BeardShelves m_ShelvesController;
    public GameObject currentBeard;

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.GetComponent<BeardMount>())
        {
            c.GetComponent<InteractableObject>().AddEvent(ActionType.Up, gameObject,delegate () {
                currentBeard = c.gameObject;
                m_ShelvesController.SetShelfBusy(transform, true);
            },1f);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.GetComponent<BeardMount>())
        {
            // Any beard leaving drops its pending release event, but only the current beard frees
            // the slot.
            c.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
            if (currentBeard == c.gameObject)
            {
                m_ShelvesController.SetShelfBusy(transform, false);
                currentBeard = null;
            }
        }
    }
}
