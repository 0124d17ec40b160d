/*
 * Tracks seven shelf slots named ShelfMustashes1 to ShelfMustashes7, where true means busy.
 * AddBeard puts a beard in the first free slot, or hides it and leaves it in m_Beards waiting.
 * Freeing a slot through SetShelfBusy moves waiting beards into free slots until either runs out.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

public class BeardShelves : MonoBehaviour
{
    public Dictionary<Transform, bool> m_Positions = new Dictionary<Transform, bool>();
    public List<GameObject> m_Beards = new List<GameObject>();

    void Start()
    {
        for (int i = 1; i <= 7; i++)
        {
            // Every slot starts busy, so beards are placed only after a shelf reports itself free.
            m_Positions.Add(transform.Find("ShelfMustashes" + i.ToString()), true);
        }
    }

    public void AddBeard(GameObject g)
    {
        m_Beards.Add(g);
        if(!AddBeardToShelf(g))
        {
            g.SetActive(false);
        }
    }

    public bool AddBeardToShelf(GameObject g)
    {
        // Scans slots in dictionary enumeration order and takes the first one marked false.
        for (int i = 0; i < m_Positions.Keys.Count; i++)
        {
            if (!m_Positions.ElementAt(i).Value)
            {
                g.transform.SetParent(m_Positions.ElementAt(i).Key);
                g.transform.position = m_Positions.ElementAt(i).Key.position + new Vector3(-0.2f, 0.2f, 0);
                // A placed beard leaves the waiting list; its slot becomes busy and the shelf's
                // currentBeard points to it.
                m_Beards.Remove(g);
                m_Positions[m_Positions.ElementAt(i).Key] = true;
                m_Positions.ElementAt(i).Key.gameObject.GetComponent<BeardShelf>().currentBeard = g;
                g.SetActive(true);
                return true;
            }
        }
        return false;
    }

    public void SetShelfBusy(Transform shelf, bool isBusy)
    {
        m_Positions[shelf] = isBusy;
        if (!isBusy)
        {
            // Each pass places m_Beards[0], which also removes it. Example: two waiting beards and
            // one slot freed place the first beard; the second pass finds no free slot and breaks.
            while(m_Beards.Count > 0)
            {
                if (m_Positions.Values.Contains(false))
                {
                    AddBeardToShelf(m_Beards[0]);
                }
                else
                {
                    break;
                }
            }
        }
    }
}
