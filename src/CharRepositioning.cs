/*
 * Spreads registered characters out along z so no two of them share almost the same depth. The
 * first overload moves one given character away from each close neighbour. The second overload
 * checks every pair of characters that are not in the GUI, pushing the first of each close pair
 * back by 0.125.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharRepositioning : MainComponent
{
    public List<Character> m_Characters = new List<Character>();

    public void RegisterCharacter(Character c)
    {
        m_Characters.Add(c);
    }

    public void RepositionCharacters(Character charact)
    {
        for (int i = 0; i < m_Characters.Count; ++i)
        {
            // Every neighbour within 0.12 on z pushes the character forward by another 0.125 to
            // 0.225, so three close neighbours can add up to three pushes.
            if (Mathf.Abs(charact.transform.position.z - m_Characters[i].transform.position.z) < 0.12f)
            {
                charact.transform.position += new Vector3(0, 0, 0.125f + Random.Range(0, 0.1f));
            }
        }
    }

    public void RepositionCharacters()
    {
        for (int i = 0; i < m_Characters.Count; ++i)
        {
            if (!m_Characters[i].m_InGUI)
                for (int j = 0; j < m_Characters.Count; ++j)
                {
                    if (!m_Characters[j].m_InGUI && j != i)
                    {
                        if (Mathf.Abs(m_Characters[i].transform.position.z - m_Characters[j].transform.position.z) < 0.12f)
                        {
                            m_Characters[i].transform.position -= new Vector3(0, 0, 0.125f);
                            j = 0;
                        }
                    }
                }
        }
    }

}
