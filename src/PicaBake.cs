/*
 * Each frame, baking particles and sound are on only while the flame multiplier is above 1 and
 * m_Snapper holds an object. While on, the SnapperHolder on this GameObject marks its snapped
 * object eatable.
 */
using UnityEngine;

public class PicaBake : MonoBehaviour
{
    public FlameResizer m_Flames;
    public SnapperHolder m_Snapper;
    public ParticleSystem m_Particle;

    ParticleSystem.EmissionModule m_Emision;

    AudioSource m_Audio;

    void Start()
    {
        m_Audio = GetComponent<AudioSource>();
        // The emission module is a handle onto m_Particle, so setting enabled on it changes the
        // system.
        m_Emision = m_Particle.emission;
    }

    void Update()
    {
        if (m_Flames.m_Multiplier > 1)
        {
            if (m_Snapper.m_HoldingObject)
                Enable(true);
            else  Enable(false);
        }
        else Enable(false);
    }

    void Enable(bool value)
    {
        if(value)
        {
            if (GetComponent<SnapperHolder>().m_HoldingObject)
                GetComponent<SnapperHolder>().m_SnapObject.GetComponent<CanEatFood>().m_Eatable = true;

            // Values are written only when they change, so repeated per-frame calls leave them
            // alone.
            if (!m_Emision.enabled)
                m_Emision.enabled = true;
            if (!m_Audio.enabled)
                m_Audio.enabled = true;
        } else
        {
            if (m_Emision.enabled)
                m_Emision.enabled = false;
            if (m_Audio.enabled)
                m_Audio.enabled = false;
        }
    }
}
