/*
 * Scales an AudioSource's volume by its distance to the main camera. Below 5 units the volume is
 * m_MaxVolume; beyond that it falls linearly to 0 at 15 units.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public float m_MaxVolume = 1f;

    private Transform m_Camera;
    private AudioSource m_Source;

    void Start()
    {
        m_Source = GetComponent<AudioSource>();
        m_Camera = Camera.main.transform;
    }

    void Update()
    {
        if (!m_Source.isPlaying)
            return;

        // Vector2.Distance ignores z, so only x and y distance count.
        float dist = Vector2.Distance(m_Camera.position, transform.position);
        if (dist < 5f)
        {
            m_Source.volume = m_MaxVolume;
        }
        else
        {
            // Example: at 10 units, (1 - (10 - 5) / 10) gives 0.5 times m_MaxVolume.
            m_Source.volume = (1 - ((Mathf.Clamp(dist, 5f, 15f) - 5f) / 10f)) * m_MaxVolume;
        }
    }
}
