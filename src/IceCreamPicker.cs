/*
 * A draggable scoop that takes colour from pots and puts it on cones. While the scoop is held,
 * m_Triggers records a dwell time for each pot it touches, and ActionStay adds frame time to the
 * nearest pot. After 0.6 s over that pot, the scoop takes the pot's ObjectColor, plays Pick and
 * moves slowly for one second. Touching an IceCream while loaded passes the colour to AddIceCream
 * and plays Put if the add is accepted. OnTriggerStay2D repeats the enter logic every half second.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IceCreamPicker : GravityObject {

    float m_Timer;
    public bool m_Picked;
    Animator m_Animator;
    SpriteRenderer m_IceSprite;

    IceCreamPot m_Trigger;
    /// <summary>
    /// Maps each pot to the seconds spent over it. Entries are added only while the scoop is
    /// pressed and are removed on exit or on a pick.
    /// </summary>
    Dictionary<IceCreamPot, float> m_Triggers = new Dictionary<IceCreamPot, float>();

    /// <summary>
    /// Units per second toward the pointer; at 100 the scoop follows almost at once.
    /// </summary>
    float m_Speed = 100;
    float m_TimerCollider = 1;
    public List<IceCreamPot> pickers = new List<IceCreamPot>();
    public List<float> timers = new List<float>();

    protected override void Start()
    {
        base.Start();
        m_Animator = transform.Find("Anim").GetComponent<Animator>();
        m_IceSprite = transform.Find("Anim/IceCream").GetComponent<SpriteRenderer>();
    }
    protected override void ProcessMovement(Vector3 mousePosition)
    {
        if (m_CanDrag)
        {
            Vector3 target = Camera.main.ScreenToWorldPoint(mousePosition) - m_StartDragOffset;
            Debug.DrawLine(target, target + Vector3.up, Color.blue);

            if (m_CanOrderWhileDragging)
            {
                transform.position = Vector3.MoveTowards(transform.position, GetOrderedPosition(target, ZLayer.Selected, m_Floor), Time.deltaTime * m_Speed);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * m_Speed);                
            }
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Contacts are ignored unless the scoop is held, so a released scoop neither picks nor
        // fills.
        if (!m_Pressed)
            return;
        IceCreamPot p = c.GetComponent<IceCreamPot>();
        if (p != null && !m_Picked)
        {
            // An existing entry keeps its accumulated time when the pot is entered again.
            if (!m_Triggers.ContainsKey(p))
            {
                m_Triggers.Add(p, 0f);
            }
            m_Trigger = p;
            m_Timer = 0;
        }

        IceCream ic = c.GetComponent<IceCream>();
        if (ic != null && m_Picked)
        {
            // Only an accepted add clears m_Picked; a refused add leaves the scoop loaded.
            if (ic.AddIceCream(m_IceSprite.color))
            {
                m_Animator.SetTrigger("Put");
                m_Picked = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        IceCreamPot p = c.GetComponent<IceCreamPot>();
        if (p != null)
        {
            if (m_Triggers.ContainsKey(p))
            {
                m_Triggers.Remove(p);
            }
        }      
    }

    protected virtual void OnTriggerStay2D(Collider2D c)
    {
        // Counts down by the fixed step. Below zero it replays the enter logic and rearms at 0.5
        // s, so a pot touched since before the press, or one removed by a pick, is tracked again.
        if (m_TimerCollider < 0)
        {
            OnTriggerEnter2D(c);
            m_TimerCollider = 0.5f;
        }
        else
            m_TimerCollider -= Time.fixedDeltaTime;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        IceCreamPot p = GetNearestIce();
        if (p != null && !m_Picked)
        {
            timers.Clear();
            timers = m_Triggers.Values.ToList();
            pickers.Clear();
            pickers = m_Triggers.Keys.ToList();

            // At 60 fps about 0.0167 is added per frame, so roughly 36 frames over the nearest pot
            // trigger a pick.
            m_Triggers[p] += Time.deltaTime;
            if (m_Triggers[p] > 0.6f)
            {
                SetColor(p.GetComponent<ObjectColor>().m_Color);
                StartCoroutine(DecreaseSpeed());
                m_Animator.SetTrigger("Pick");
                m_Triggers[p] = 0;
                m_Picked = true;
                m_Triggers.Remove(p);
            }
        }
        else if (p != null) 
        {         
            // While the scoop is loaded, the nearest pot's time is held at zero so no time builds
            // up.
            m_Triggers[p] = 0;           
        }
    }

    IceCreamPot GetNearestIce()
    {
        // Returns the pot in m_Triggers closest to the scoop's transform, or null when the
        // dictionary is empty.
        float nearestDistance = float.MaxValue;
        IceCreamPot p = null;
        foreach (IceCreamPot i in m_Triggers.Keys)
        {
            float d = Vector3.Distance(transform.position, i.transform.position);
            if (d < nearestDistance)
            {
                nearestDistance = d;
                p = i;
            }
        }
        return p;
    }

    public void SetColor(Color c)
    {
        m_IceSprite.color = c;
    }

    IEnumerator DecreaseSpeed()
    {
        // For one second after a pick, the scoop moves 0.5 units per second and lags behind the
        // pointer.
        m_Speed = 0.5f;
        yield return new WaitForSeconds(1f);
        m_Speed = 100;
    }
}
