/*
 * Keeps at most m_MaxCount spawned objects, first in, first out: with 10, adding the eleventh
 * destroys the oldest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectInstanceLimiter : MonoBehaviour
{
    public int m_MaxCount = 10;
    public List<GameObject> m_FruitList = new List<GameObject>();

    public void AddInstance(GameObject g)
    {
        m_FruitList.Add(g);
        if (m_FruitList.Count > m_MaxCount)
        {
            GameObject first = m_FruitList[0];
            m_FruitList.RemoveAt(0);
            Destroy(first);
        }

    }
}
