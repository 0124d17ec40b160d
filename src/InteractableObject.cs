/*
 * Base for anything a touch can press: InputProcess calls ActionDown, ActionStay and ActionUp, and
 * ActionUp turns a short press into ActionClick. Other objects attach extra handlers per action
 * type, keyed by their own GameObject and each with a range. When an action fires, only the
 * handler of the nearest registered object within range runs. Handlers are stored on the first
 * InteractableObject of the GameObject and the pressed flag is copied to all of them.
 */
using System.Collections.Generic;
using UnityEngine;


public class InteractableObject : OrderedObject
{
    [HideInInspector]
    public bool m_IsHolding = false;
	public bool m_Pressed;
	/// <summary>
	/// Time.time of the last press, reset to 0 on release; ActionUp compares against it to detect a
	/// click.
	/// </summary>
	protected float m_PressedTime;
    public Vector3 m_EventPivot;

    /// <summary>
    /// When false, every Action method returns at once; EnableInteraction also switches the
    /// colliders off, so the raycast in InputProcess stops hitting the object.
    /// </summary>
    public bool m_CanInteract = true;

    /// <summary>
    /// Keyed by the object that registered the handler; GetClosestEvent measures from that key's
    /// position, so the nearest registering object's handler wins.
    /// </summary>
    public Dictionary<GameObject, ActionAndDistance> m_ExtraDownEvent = new Dictionary<GameObject, ActionAndDistance>();
    public Dictionary<GameObject, ActionAndDistance> m_ExtraUpEvent = new Dictionary<GameObject, ActionAndDistance>();
    public Dictionary<GameObject, ActionAndDistance> m_ExtraClickEvent = new Dictionary<GameObject, ActionAndDistance>();
    public Dictionary<GameObject, ActionAndDistance> m_ExtraHoldEvent = new Dictionary<GameObject, ActionAndDistance>();

    [HideInInspector]
    public bool m_AutoDestructExtraEvent = true;

    //------------------------------------------------------ EVENTS

    public virtual void ActionDown(Vector3 mousePosition)
    {
        // Down handlers ignore their range, so the nearest registered object fires however far
        // away it is, and no line-of-sight check is made.
        if (!m_CanInteract) return;

        SetPressed(true);
        m_PressedTime = Time.time;

        var del = GetClosestEvent(ref m_ExtraDownEvent, true);
        Debug.Log("del null ? " + del);
        if (del != null)
        {
            Debug.Log("closetevent");
            del.Invoke();
        }

    }

    /// <summary>
    /// A release within half a second of the press counts as a click: pressed at 3.2 s and released
    /// at 3.6 s gives 0.4, so ActionClick runs before the Up handler.
    /// </summary>
    public virtual void ActionUp(Vector3 mousePosition)
    {
        if (!m_CanInteract) return;

        SetPressed(false);

        if (Time.time - m_PressedTime < 0.5f)
        {
            ActionClick(mousePosition);
        }

        m_PressedTime = 0.0f;

        // Up handlers use both their range and a line-of-sight check.
        var del = GetClosestEvent(ref m_ExtraUpEvent, false, true);
        if (del != null)
        {
            del.Invoke();
        }

    }


    /// <summary>
    /// Hold handlers run every frame the finger stays down and are filtered by range only.
    /// </summary>
    public virtual void ActionStay(Vector3 mousePosition)
    {
        if (!m_CanInteract) return;

        var del = GetClosestEvent(ref m_ExtraHoldEvent);
        if (del != null)
        {
            del.Invoke();
        }
    }

    public virtual void ActionClick(Vector3 mousePosition)
    {
        if (!m_CanInteract) return;

        var del = GetClosestEvent(ref m_ExtraClickEvent);
        if (del != null)
        {
            del.Invoke();
        }
    }


    //------------------------------------------------------- Add / Remove Events

    public void AddEvent(ActionType type, GameObject g, ActionDelegate del, float distance = 1.0f)
    {
        // Handlers always go to the first InteractableObject on the GameObject, whichever
        // component this is called on. The Action methods read only their own dictionaries, so
        // only that first component runs them. A key already registered keeps its old handler and
        // range, and g must not be null because Dictionary rejects null keys.
        var base_ = GetComponents<InteractableObject>()[0];

        if (!base_.IsKeyExists(type, g))
        {
            ActionAndDistance a = new ActionAndDistance { m_Action = del, m_Distance = distance };
            switch (type)
            {
                case ActionType.Down:
                    base_.m_ExtraDownEvent.Add(g, a);
                    break;
                case ActionType.Up:
                    base_.m_ExtraUpEvent.Add(g, a);
                    break;
                case ActionType.Click:
                    base_.m_ExtraClickEvent.Add(g, a);
                    break;
                case ActionType.Hold:
                    base_.m_ExtraHoldEvent.Add(g, a);
                    break;
            }
        }

    }
    /// <summary>
    /// Removing a key that is not registered does nothing.
    /// </summary>
    public void RemoveEvent(ActionType type, GameObject g)
    {
        var base_ = GetComponents<InteractableObject>()[0];

        if (base_.IsKeyExists(type, g))
        {
            switch (type)
            {
                case ActionType.Down:
                    base_.m_ExtraDownEvent.Remove(g);
                    break;
                case ActionType.Up:
                    base_.m_ExtraUpEvent.Remove(g);
                    break;
                case ActionType.Click:
                    base_.m_ExtraClickEvent.Remove(g);
                    break;
                case ActionType.Hold:
                    base_.m_ExtraHoldEvent.Remove(g);
                    break;
            }
        }


    }

    public void RemoveAllEvents(ActionType type)
    {
        var base_ = GetComponents<InteractableObject>()[0];

        switch (type)
        {
            case ActionType.Down:
                base_.m_ExtraDownEvent.Clear();
                break;
            case ActionType.Up:
                base_.m_ExtraUpEvent.Clear();
                break;
            case ActionType.Click:
                base_.m_ExtraClickEvent.Clear();
                break;
            case ActionType.Hold:
                base_.m_ExtraHoldEvent.Clear();
                break;
        }
    }

    public void RemoveAllEvents()
    {
        RemoveAllEvents(ActionType.Up);
        RemoveAllEvents(ActionType.Down);
        RemoveAllEvents(ActionType.Click);
        RemoveAllEvents(ActionType.Hold);
    }

    /// <summary>
    /// Sets m_CanInteract on every InteractableObject of the GameObject and enables or disables all
    /// its 2D colliders, so a disabled object cannot be picked by a touch at all.
    /// </summary>
    public void EnableInteraction(bool value)
    {
        var interactables = gameObject.GetComponents<InteractableObject>();
        foreach (var item in interactables)
        {
            item.m_CanInteract = value;
        }
        m_CanInteract = value;

        var colliders = gameObject.GetComponents<Collider2D>();

        foreach (var item in colliders)
        {
            
            item.enabled = value;
        }
    }

    //------------------------------------------------------- Utilities
    public ActionDelegate GetClosestEvent(ref Dictionary<GameObject, ActionAndDistance> dic, bool ignoreDistance = false,bool useRaycast = false)
    {
        // Works in two passes. The first keeps every key within its own m_Distance, measured in x
        // and y only, or all keys when ignoreDistance is set; the second picks the one nearest in
        // 3D. Example: A at 0.6 and B at 1.5, both with range 1.0, keeps only A and returns its
        // handler. An empty dictionary, or no key in range, returns null.
        ActionDelegate del = null;

        if (dic.Keys.Count == 0) return del;

        Dictionary<GameObject, ActionAndDistance> inRange = new Dictionary<GameObject, ActionAndDistance>();

        float minDistance = float.MaxValue;
        foreach (var item in dic.Keys)
        {
            float d = Vector2.Distance(item.transform.position, transform.position);
            if (d < (ignoreDistance ? float.MaxValue : dic[item].m_Distance))
            {
                minDistance = d;
                inRange.Add(item, dic[item]);
            }
        }

        minDistance = float.MaxValue;
        foreach (var item in inRange.Keys)
        {
            float d = Vector3.Distance(item.transform.position, transform.position);

            // The line-of-sight test uses 3D physics: if the ray toward the key first hits another
            // transform, that key is skipped, while a miss or a hit on the key itself keeps it.
            if (useRaycast)
            {
                Ray ray = new Ray(transform.position, item.transform.position - transform.position);
                float expected_distance = Vector3.Distance(transform.position, item.transform.position);

                Debug.DrawRay(transform.position, item.transform.position - transform.position, Color.red, 3);

                RaycastHit hit;

                Physics.Raycast(ray, out hit, expected_distance);

                if (hit.collider != null)
                {
                    Debug.Log("GO "+transform.gameObject.name+" TARGET "+item.transform.name + " HIT "+hit.transform.name);
                    if(hit.transform != item.transform)
                    {
                        continue;
                    }
                }
            }

            if (d < minDistance)
            {
                minDistance = d;
                del = dic[item].m_Action;
            }
        }

        return del;
    }

    /// <summary>
    /// Checks the first component's dictionaries, the same ones AddEvent fills; any other action
    /// type returns false.
    /// </summary>
    public bool IsKeyExists(ActionType type, GameObject g)
    {
        var base_ = GetComponents<InteractableObject>()[0];

        switch (type)
        {
            case ActionType.Down:
                return base_.m_ExtraDownEvent.ContainsKey(g);
            case ActionType.Up:
                return base_.m_ExtraUpEvent.ContainsKey(g);
            case ActionType.Click:
                return base_.m_ExtraClickEvent.ContainsKey(g);
            case ActionType.Hold:
                return base_.m_ExtraHoldEvent.ContainsKey(g);
        }

        return false;
    }

	/// <summary>
	/// Copies the flag to every InteractableObject on the GameObject, so all of them report the
	/// same pressed state.
	/// </summary>
	private void SetPressed(bool value)
	{
		var interactables = gameObject.GetComponents<InteractableObject> ();
		foreach (var item in interactables) 
		{
			item.m_Pressed = value;
		}
		m_Pressed = value;
	}




 

}
