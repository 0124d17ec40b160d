/*
 * A trigger zone on a character that picks up dragged mountable objects of accepted types. An
 * overlap only arms an Up handler; releasing the object inside the zone drops any same-type mount
 * and attaches the new one. A Down handler on the mounted object lets the player pull it off
 * again, and leaving the zone disarms the pending attach. Update blends an animator hand layer
 * toward a weight set by the distance to an arms-up mount.
 */
using UnityEngine;

public class CharacterTrigger : InteractableObject
{
    public Character m_Parent = null;
    public MountRefactor m_MountedObject = null;

    /// <summary>
    /// Both weights range from 0 to 1; the current weight moves toward the target at 3 per second.
    /// </summary>
    public float m_CurrentHandWeight = 0;
    public float m_HandWeightTarget = 0;
    private bool m_HandUp = false;

    public System.Collections.Generic.List<MountType> m_AvailableTypes = new System.Collections.Generic.List<MountType>();

    /// <summary>
    /// 0 means this trigger drives no hand layer; it is 2 for names containing "Right" and 3 for
    /// "Left", and the animator layer used is this value + 2.
    /// </summary>
    [HideInInspector]
    public int m_HandLayer = 0;

    public MountRefactor m_HandTarget;

    /// <summary>
    /// Seconds of fixed time between re-runs of the enter logic while an overlap lasts.
    /// </summary>
    private float m_Timer = 1;

    protected override void Start()
    {
        base.Start();
        // A mount assigned beforehand is attached without an expression, and its one-shot Down
        // handler removes itself before releasing.
        if(m_MountedObject != null)
        {
            MountObject(m_MountedObject,false);
            m_MountedObject.AddEvent(ActionType.Down, gameObject, delegate {
                m_MountedObject.RemoveEvent(ActionType.Down, gameObject);
                ReleaseObject(m_MountedObject);
                
            });
            
        }
        if(name.Contains("Right"))
        {
            m_HandLayer = 2;
        }
        else if(name.Contains("Left"))
        {
            m_HandLayer = 3;
        }

    }
    
    void OnEnable()
    {
        if (m_HandLayer == 0)
            return;

        // Reapplies the stored weight, because the layer weight is set only when it changes in
        // Update.
        m_Parent.m_Animator.SetLayerWeight(m_HandLayer + 2, m_CurrentHandWeight);
    }

    protected virtual void OnTriggerEnter2D(Collider2D c)
    {
        // Nothing is picked up while the character itself is being dragged.
        if (m_Parent.m_Pressed)
            return;

        MountRefactor[] all_mounts = c.GetComponents<MountRefactor>();
        for (int i = 0; i < all_mounts.Length; i++)
        {
            MountRefactor target = all_mounts[i];
            // Only a mount the player is dragging, of an accepted type, counts. An arms-up mount
            // becomes the hand target even if a locked animation then skips it.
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
                // Attaching waits for release (Up), not contact; the Down handler, registered with
                // priority 3, lets the player pull the object off.
                target.AddEvent(ActionType.Up, gameObject, delegate {
                    RemoveCurrentMount(target);
                    MountObject(target);
                    target.AddEvent(ActionType.Down, gameObject, delegate {
                        Debug.Log("event");
                        ReleaseObject(target);
                    }, 3);

                    if (target.GetComponent<ArmsUpMount>() && this.transform.Find("Hand"))
                        this.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = true;
                });
            }
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        // Leaving the zone removes the pending Up handler, so releasing elsewhere attaches
        // nothing.
        if (m_Parent.m_Pressed)
        {
            Debug.Log("OnTriggerExit2D        m_Parent.m_Pressed    return");
            return;
        }

        MountRefactor[] all_mounts = c.GetComponents<MountRefactor>();
        for (int i = 0; i < all_mounts.Length; i++)
        {
            if (all_mounts[i] == null)
            {
                return;
            }
            else
            {
                all_mounts[i].RemoveEvent(ActionType.Up, gameObject);
            }

        }
    }

    protected virtual void OnTriggerStay2D(Collider2D c)
    {
        // Enter is re-run whenever the timer drops below 0, then reset to 1, so an object pressed
        // while already inside is still picked up within about a second.
        if (m_Timer < 0)
        {
            OnTriggerEnter2D(c);
            m_Timer = 1;
        }
        else
        {
            m_Timer -= Time.fixedDeltaTime;
        }
    }

    public virtual void RemoveCurrentMount(MountRefactor nextMount = null, bool callFromSelf = true)
    {
        if (m_MountedObject != null)
        {
            // A mount of a different type leaves the current one in place; no argument or the same
            // type drops it.
            if (nextMount != null && nextMount.m_Type != m_MountedObject.m_Type)
                return;

            // The current mount is unhooked, detached and reset, then tweened down to the ground
            // on the character's floor.
            MountRefactor currentMount = m_MountedObject;
            currentMount.RemoveEvent(ActionType.Down, gameObject);
            currentMount.EnableGravity(true);
            currentMount.EnableOrder(true);
            currentMount.transform.SetParent(null);

            if (currentMount.name.Contains("Shoe4 (18)"))
            {
                currentMount.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }

            currentMount.ResetVisual(this);
            currentMount.m_Floor = m_Parent.m_Floor;
            currentMount.ApplyGravity(false);
            TweenMountDown(currentMount.gameObject, Vector3.zero);
            
            if (currentMount.GetComponent<ArmsUpMount>() && this.transform.Find("Hand"))
                this.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = false;
        }
    }

    protected virtual void MountObject(MountRefactor mount, bool playExpression = true)
    {
        if (mount != null)
        {
            mount.EnableOrder(false);
            mount.SetParent(this.gameObject.transform);
            mount.ApplyMountVisual(this);
            mount.EnableGravity(false);
            mount.MountSound();
            mount.m_IsMounted = true;

            if (mount.m_Emotion != ExpressionType.None && playExpression)
            {
                m_Parent.PlayFacialExpression(mount.m_Emotion);
            }

            m_MountedObject = mount;

                
        }
    }

    public void ReleaseObject(MountRefactor mount, bool force = false)
    {
        Debug.Log("realease "+mount);
        if (mount.m_IsMounted)
        {
            // Release needs an unmountable object or force; the object is reparented to the floor
            // object for the character's floor.
            if (mount.m_CanUnmount || force)
            {
                if (mount.GetComponent<ArmsUpMount>() && this.transform.Find("Hand"))
                    this.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = false;

                mount.m_Floor = m_Parent.m_Floor;
                mount.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Parent.m_Floor].transform);
                mount.EnableGravity(true);
                mount.EnableOrder(true);
                mount.ResetVisual(this);
                m_MountedObject = null;
            }
        }
    }

    protected virtual void TweenMountDown(GameObject g, Vector3 offset)
    {
        // The ground point is the character's position moved 0.1 along -z at the mount's x,
        // lowered by the raycast hit distance and the object's bottom centre y. If the trigger is
        // below the current floor rect, floor y + 0.2 is used instead.
        Vector3 down = m_Parent.transform.position - Vector3.forward * 0.1f;
        down.x = g.transform.position.x;
        RaycastHit2D hit = Physics2D.Raycast(down, Vector2.down, 100, g.GetComponent<GravityObject>().m_Mask);
        down.y -= hit.distance;

        down.y -= g.GetComponent<ObjectBottom>().m_Center.y;

        if (transform.position.y < App._Instance.m_Camera.GetCurrentFloorRect().y)
        {
            down.y = App._Instance.m_Camera.GetCurrentFloorRect().y + 0.2f;
        }

        TweenPosition.Begin(g, 0.2f, down, g.transform.position + offset, delegate
        {
            g.GetComponent<GravityObject>().ApplyGravity(true);
        }, UITweener.Method.EaseOut);
    }

    void Update()
    {
        if (m_HandLayer == 0)
            return;
        
        if (m_MountedObject == null)
        {
            if (m_HandTarget != null)
            {
                // Two thresholds: closer than 0.5 sets 0.5, farther than 0.8 sets 0, and in
                // between the target stays, which avoids flicker at one edge.
                if (Vector2.Distance(transform.position, m_HandTarget.transform.position) < 0.5f)
                {
                    m_HandWeightTarget = 0.5f;
                    
                }
                if (Vector2.Distance(transform.position, m_HandTarget.transform.position) > 0.8f)
                {
                    m_HandWeightTarget = 0;
                    
                    
                }
            }
        }
        else if (m_HandTarget != null)
        {
            m_HandWeightTarget = 1;
        }

        if (m_CurrentHandWeight != m_HandWeightTarget)
        {
            // An active animation state other than Idle forces the hand weight back to 0.
            if(m_Parent.m_AnimationStateName != "Idle" && m_Parent.m_AnimationStateName != string.Empty && m_Parent.m_AnimationStateValue)
            {
                m_HandWeightTarget = 0;
            }

            // At 3 per second a weight goes from 0 to 1 in about 0.33 s.
            m_CurrentHandWeight = Mathf.MoveTowards(m_CurrentHandWeight, m_HandWeightTarget, Time.deltaTime * 3);
            m_Parent.m_Animator.SetLayerWeight(m_HandLayer + 2, m_CurrentHandWeight);
            
            // While the target is above 0 the character's animator is recalculated with true,
            // otherwise with false.
            if (m_HandWeightTarget > 0)
            {
                m_Parent.RecalculateAnimator(true);
            }
            else
            {
                m_Parent.RecalculateAnimator(false);
            }
        }
    }
}
