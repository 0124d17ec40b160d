/*
 * Pairs an input sprite with outputs that GetOutput hands out in turn. With 3 outputs the order is
 * 0, 1, 2, 0. IsInputEqual checks a GameObject's sprite against the input sprite.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class ChangableObject
{
    [HideInInspector]
    public string Name;

    public Sprite m_Input;
    public GameObject m_Output1;
    public GameObject m_Output2;

    public List<GameObject> m_Outputs;
    int m_Index = 0;

    public GameObject GetOutput()
    {
        if(m_Index >= m_Outputs.Count)
        {
            m_Index = 0;
        }

        GameObject retVal = m_Outputs[m_Index];
        m_Index++;

        return retVal;
    }

    public bool IsInputEqual(GameObject g)
    {
        SpriteRenderer sp = g.GetComponent<SpriteRenderer>();

        return sp.sprite == m_Input;
    }
}
