/*
 * Hands out its clips in round-robin order. index wraps to the first clip once it reaches the
 * count, so three clips play 0,1,2,0, and an empty list returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundList
{
    public List<AudioClip> m_Sounds = new List<AudioClip>();
    int index = 0;

    public AudioClip GetSound()
    {
        if (m_Sounds.Count == 0) return null;

        AudioClip clip;
        if (index >= m_Sounds.Count)
        {
            clip = m_Sounds[0];
            index = 0;
        }
        else
        {
            clip = m_Sounds[index];
        }

        index++;
        return clip;
    }

}
