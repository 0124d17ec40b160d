/*
 * Moves objects along x like a conveyor. Entering MovingObjects are listed if they are not held,
 * allow trigger dragging and are not mounted. Each frame, every listed object that is not
 * draggable shifts by m_Direction units per second. One CashSlide audio shot is kept in m_Source
 * while something moves and destroyed once the list is empty. Leaving the trigger removes the
 * object again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerDrag : MonoBehaviour
{
    GameObject m_Source;

    public List<MovingObject> m_DraggingObjects = new List<MovingObject>();
    /// <summary>
    /// Its sign sets the direction (-1 left, 1 right), and its size is the speed in units per
    /// second.
    /// </summary>
    public float m_Direction = -1;
    void Update()
    {
        for (int i = 0; i < m_DraggingObjects.Count; i++)
        {
            if (m_DraggingObjects[i] != null && !m_DraggingObjects[i].m_IsDraggable)
            {
                m_DraggingObjects[i].transform.position += Vector3.right * m_Direction * Time.deltaTime;
                if(m_Source == null)
                {
                    // The shot destroys itself after its clip length, after which m_Source reads
                    // null and a fresh shot is created, so the sound repeats while dragging
                    // continues.
                    m_Source = App._Instance.m_Sounds.CreateAudioShot(SoundType.CashSlide);
                }
            }
        }

        if(m_DraggingObjects.Count == 0 && m_Source != null)
        {
            Destroy(m_Source);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        MovingObject m = c.GetComponent<MovingObject>();
        if (m == null)
        {
            return;
        }

        if (m.m_IsHolding)
        {
            return;
        }

        if (!m.m_CanBeDraggingByTriggers)
        {
            return;
        }

        if (c.GetComponent<MountRefactor>() && c.GetComponent<MountRefactor>().m_IsMounted)
        {
            return;
        }

        m_DraggingObjects.Add(m);
    }

    void OnTriggerExit2D(Collider2D c)
    {
        MovingObject m = c.GetComponent<MovingObject>();

        if (m == null)
        {
            return;
        }

        // Only objects that allow trigger dragging are looked up for removal.
        if (!m.m_CanBeDraggingByTriggers)
        {
            return;
        }

        if (m_DraggingObjects.Contains(m))
        {
            m_DraggingObjects.Remove(m);
        }
    }
}
