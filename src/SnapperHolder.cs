/*
 * Holds one Snapper at a time. When a matching, pressed Snapper overlaps the trigger, an Up
 * handler is registered on it, so releasing it there tweens it into the holder, reparents it and
 * turns off its gravity and ordering. Snapping registers a Down handler, so picking the object up
 * undoes the snap and re-registers the Up handler through OnTriggerEnter2D. Leaving the trigger
 * while nothing is held removes both handlers and returns the object to its floor. m_HoldingObject
 * and m_SnapObject are the state all these paths set and reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnapperHolder : InteractableObject
{
    /// <summary>
    /// Added to the Snapper's own m_Offset to give the final offset passed to MoveToHolder.
    /// </summary>
    public Vector3 m_MyOffset;
 
    public bool m_HoldingObject = false;
    /// <summary>
    /// Matched against the collider's name only when m_SnapTags is empty; a non-empty tag list
    /// takes precedence over the name.
    /// </summary>
    public string m_SnapName;


    /// <summary>
    /// Set in the inspector to start with an object already held; Start snaps it without the sound.
    /// </summary>
    public Snapper m_SnapObject;

    public List<string> m_SnapTags = new List<string>();

    private int m_TriggerEnter;

    /// <summary>
    /// Throttles the OnTriggerStay2D retries. Starting at zero, the first stay call only decrements
    /// it, so the first retry comes on the next physics step.
    /// </summary>
    private float m_Timer = 0.0f;

    protected override void Start()
    {
        base.Start();
        if (m_SnapObject != null)
        {
            m_SnapObject.m_InTrigger++;
            SnapDelegate(m_SnapObject, false);
            // The null check makes this handler do nothing once RemoveSnapDelegate has cleared
            // m_SnapObject.
            m_SnapObject.AddEvent(ActionType.Up, gameObject,
            () =>
            {
                if (m_SnapObject != null)
                {
                    SnapDelegate(m_SnapObject, true);
                }
            });
        }
        // Kinematic, so physics does not move the holder's body while its trigger still reports
        // overlaps.
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Checks run in this order: the tag list or name, an object already held, a missing or
    /// unpressed Snapper, an object already parented here, and last the holder's own parent or
    /// grandparent. The last check stops a holder from snapping the object that carries it.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D c)
    {
        if (m_SnapTags.Count > 0)
        {
            if (!m_SnapTags.Contains(c.tag))
            {
                return;
            }
        }
        else
        {
            if (m_SnapName != c.name)
            {
                return;
            }
        }

        if (m_HoldingObject) return;
        var go = c.GetComponent<Snapper>();
        if (go == null)
        {
            return;
        }

        if (!go.m_Pressed)
        {
            return;
        }

        if (HasChild(go.transform))
        {
            return;
        }

        if (transform.parent == c.transform)
        {
            return;
        }
        // Requires the holder to have a parent transform.
        if (transform.parent.parent == c.transform)
        {
            return;
        }

        AddSnappEvent(go);
    }

    /// <summary>
    /// Re-runs the enter checks about every 0.7 s while an object stays inside. An object that was
    /// not pressed when it entered can still become a snap candidate once it is pressed.
    /// </summary>
    protected virtual void OnTriggerStay2D(Collider2D c)
    {
        if (m_Timer < 0)
        {
            OnTriggerEnter2D(c);
            m_Timer = .7f;
        }
        else
        {
            m_Timer -= Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Uses the same filter as on enter. While an object is held, exit events are ignored so the
    /// held object keeps its handlers.
    /// </summary>
    protected virtual void OnTriggerExit2D(Collider2D c)
    {
        if (m_SnapTags.Count > 0)
        {
            if (!m_SnapTags.Contains(c.tag))
            {
                return;
            }
        }
        else
        {
            if (m_SnapName != c.name)
            {
                return;
            }
        }

        var go = c.GetComponent<Snapper>();
        if (go == null)
        {
            return;
        }

        if (!go.m_Pressed)
        {
            return;
        }

        if (m_HoldingObject)
        {
            return;
        }

        RemoveSnapDelegate(go);
    }

    /// <summary>
    /// Keyed by this holder's gameObject, which RemoveSnapDelegate later uses to remove the
    /// handler.
    /// </summary>
    protected virtual void AddSnappEvent(Snapper go)
    {
        go.AddEvent(ActionType.Up, gameObject,
        () =>
        {
            SnapDelegate(go);
            OnSnapped(go.gameObject);
        });
    }

    protected virtual void RemoveSnapDelegate(Snapper go)
    {
        GravityObject gravityObject = go.GetComponent<GravityObject>();
        go.RemoveEvent(ActionType.Up, gameObject);
        go.RemoveEvent(ActionType.Down, gameObject);

        // A Character shown in the GUI is left where it is; only its handlers and the holder state
        // are cleared.
        if (go.GetComponent<Character>())
        {
            if (!go.GetComponent<Character>().m_InGUI)
            {
                go.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
                go.EnableOrder(true);
                gravityObject.EnableGravity(true);                
            }
        }
        else
        {
            go.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
            go.EnableOrder(true);
            gravityObject.EnableGravity(true);
        }
        // Reset in both branches, so the holder accepts a new object even when a GUI character was
        // not moved.
        go.m_Parent = null;
        m_SnapObject = null;
        m_HoldingObject = false;
    }

    /// <summary>
    /// Gravity and ordering are switched off before the tween starts, and m_SnapObject is set last.
    /// </summary>
    protected virtual void SnapDelegate(Snapper go, bool withsound = true)
    {
        go.GetComponent<GravityObject>().EnableGravity(false);
        go.EnableOrder(false);
        m_HoldingObject = true;

        MoveToHolder(go.gameObject, go.m_Offset + m_MyOffset, withsound);

        // Picking the object up calls OnReleased, undoes the snap and at once re-checks the object
        // as a candidate, so dropping it back in place snaps it again.
        go.AddEvent(ActionType.Down, gameObject,
        () =>
        {
            OnReleased(go.gameObject);
            RemoveSnapDelegate(go);
            OnTriggerEnter2D(go.GetComponent<Collider2D>());
        });

        m_SnapObject = go;
        m_SnapObject.m_Parent = this;
    }
    
    protected virtual void MoveToHolder(GameObject g, Vector3 offset = default(Vector3), bool withSound = true)
    {
        // The target is the holder position with z lowered by 0.1, shifted so the object's
        // ObjectBottom centre lands there, plus the offset. For example, holder (2,1,0), centre
        // (0,0.5,0) and offset (0,0.2,0) give (2,0.7,-0.1).
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f) - g.GetComponent<ObjectBottom>().m_Center + offset;
        TweenPosition.Begin(g, 0.4f, pos, g.transform.position, 
        () => 
        {
            if (withSound)
            {
                App._Instance.m_Sounds.PlayOneShot(SoundType.WearClothes);
            }
        });
        // Parenting happens right away, before the 0.4 s tween finishes.
        g.transform.SetParent(transform);
    }

    public virtual void OnSnapped(GameObject g) { }
    public virtual void OnReleased(GameObject g) { }

    /// <summary>
    /// Checks direct children only, not deeper descendants.
    /// </summary>
    bool HasChild(Transform t)
    {
        foreach (Transform child in transform)
        {
            if (child == t)
            {
                return true;
            }
        }

        return false;
    }
}
