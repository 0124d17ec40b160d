/*
 * Keeps a first-in, first-out queue of items snapped onto this instrument, and ejects the oldest
 * one each time another matching item is released onto it. When a pressed Snapper enters the
 * trigger, an Up handler is registered on that item. When the item is released, PushOut takes
 * entry 0 of m_LastObject, removes this instrument's handlers from it and tweens it one unit down
 * to a Z-ordered floor position. Only then is the released item snapped and appended through
 * OnSnapped. OnReleased removes an item from the queue so it can no longer be pushed out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushOutInstrument : InstrumentSnapper
{
    public List<GameObject> m_LastObject = new List<GameObject>();

    protected override void AddSnappEvent(Snapper go)
    {
        go.m_InTrigger++;

        go.GetComponent<InteractableObject>().AddEvent(ActionType.Up, gameObject, () =>
        {
            // An item still playing a locked animation ignores the release, so nothing is pushed
            // out or snapped.
            if (go.GetComponent<Character>().m_LockedAnimation)
            {
                return;
            }
            // The old item is ejected before the new one is appended, so PushOut only sees items
            // that were snapped before this release.
            PushOut();
            SnapDelegate(go, true);
            OnSnapped(go.gameObject);
        }, m_MinDistance);
    }

    protected override void OnTriggerEnter2D(Collider2D c)
    {
        // Every entry clears the IgnoreCollider flag, whichever collider it is. OnTriggerExit2D
        // keeps the snap handler while that flag is 1.
        PlayerPrefs.SetInt("IgnoreCollider", 0);
        // When tags are configured, the collider's tag must be one of them; otherwise only an
        // exact name match with m_SnapName is accepted.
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
                return;
        }
        Snapper s = c.GetComponent<Snapper>();
        if (s == null)
        {
            return;
        }
        // Only an item that is currently pressed gets the release handler.
        if (!s.m_Pressed)
        {
            return;
        }
        AddSnappEvent(s);
    }

    protected override void OnTriggerExit2D(Collider2D c)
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
                return;
        }
        Snapper s = c.GetComponent<Snapper>();
        if (s == null)
        {
            return;
        }
        if (PlayerPrefs.GetInt("IgnoreCollider", 0) == 1)
        {
            return;
        }
        RemoveSnapDelegate(s);
    }

    public override void OnSnapped(GameObject g)
    {
        base.OnSnapped(g);
        // New items go to the end and PushOut takes index 0. Example: after A then B are snapped,
        // dropping C ejects A and leaves [B, C].
        m_LastObject.Add(g);
    }

    public override void OnReleased(GameObject g)
    {
        m_LastObject.Remove(g);
    }

    public void PushOut()
    {
        if (m_LastObject.Count == 0)
        {
            return;
        }
        Transform t = m_LastObject[0].transform;
        // Simulates a press at the pointer on the ejected item, then removes this instrument's
        // Down and Up handlers so its next release does not run them.
        t.GetComponent<InteractableObject>().ActionDown(Input.mousePosition);
        t.GetComponent<InteractableObject>().RemoveEvent(ActionType.Down, gameObject);
        t.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
        m_LastObject.Remove(t.gameObject);

        // The target is one world unit below the current position. After the 0.2 s eased Y tween,
        // the final position is replaced by the Z-ordered idle position on m_Floor.
        Vector3 lastPos = t.position - Vector3.up;
        TweenPositionY.Begin(t.gameObject, 0.2f, t.position.y, lastPos.y, 0, false, UITweener.Method.EaseInOut, () =>
        {
            t.position = App._Instance.m_Zorder.GetOrderedPosition(lastPos, ZLayer.Idle, m_Floor);
        }, m_Floor);
    }
}
