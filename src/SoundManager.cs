/*
 * Central audio player. One-shots go through the shared AudioSource, chosen either by clip or by
 * SoundType, whose integer value indexes m_Sounds, so the array order must follow the enum. Audio
 * shots spawn a separate object from m_AudioShot that destroys itself after its clip length, and
 * callers may destroy it sooner. The first registered instrument supplies the playback time used
 * for syncing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MainComponent
{
    public int m_InstrumentCount = 0;
    AudioSource m_Source;
    public AudioClip[] m_Sounds;

    public GameObject m_AudioShot;

    public List<Transform> m_Instruments = new List<Transform>();

    /// <summary>
    /// Must run before any PlayOneShot call, since it assigns m_Source.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_Source = GetComponent<AudioSource>();
    }

    public void PlayOneShot(SoundType type)
    {
        if (type == SoundType.None) return;

        m_Source.PlayOneShot(m_Sounds[(int)type]);
    }
    public void PlayOneShot(AudioClip clip)
    {
        m_Source.PlayOneShot(clip);
    }

    /// <summary>
    /// Plays at volumeScale on the shared source; the position is not used, as the shared source
    /// plays every one-shot unpositioned.
    /// </summary>
    public void PlayOneShot(SoundType type, float volumeScale, Vector2 position)
    {
        if (type == SoundType.None) return;

        m_Source.PlayOneShot(m_Sounds[(int)type], volumeScale);
    }

    public void PlayOneShot(SoundType type, float delay)
    {
        // WaitForSeconds counts scaled time, and the sound is skipped if this component's
        // coroutines are stopped first.
        StartCoroutine(DelayedAudio(type, delay));
    }

    public GameObject CreateAudioShot(SoundType type)
    {
        GameObject g = Instantiate(m_AudioShot, transform);
        g.GetComponent<AudioSource>().clip = m_Sounds[(int)type];
        g.GetComponent<AudioSource>().Play();
        // The returned object destroys itself when its clip ends, so a caller holding it will find
        // it null after that time.
        Destroy(g, m_Sounds[(int)type].length);
        return g;
    }

    public GameObject CreateAudioShot(AudioClip clip)
    {
        if (clip == null) return null;
        GameObject g = Instantiate(m_AudioShot, transform);
        g.GetComponent<AudioSource>().clip = clip;
        g.GetComponent<AudioSource>().Play();
        Destroy(g, clip.length);
        return g;
    }

    public float GetInstrumentDelta()
    {
        if (m_Instruments.Count != 0)
        {
            // Returns the first instrument's playback position in seconds, or 0 when none are
            // registered.
            return m_Instruments[0].GetComponent<AudioSource>().time;
        }

        return 0f;
    }

    public void AddInstrument(Transform t)
    {
        m_Instruments.Add(t);
        m_InstrumentCount++;
    }

    public void RemoveInstrument(Transform t)
    {
        m_Instruments.Remove(t);
        m_InstrumentCount--;
    }

    IEnumerator DelayedAudio(SoundType type, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayOneShot(type);
    }
}
