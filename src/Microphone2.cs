/*
 * Plays a scale tween and a short particle burst when tapped, but only while the attached
 * PushOutInstrument's m_LastObject is empty. Start reads the tween, the PushOutInstrument and the
 * child "Particle System".
 */
using Newtonsoft.Json;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class Microphone2 : InteractableObject
{
    TweenScale m_Tween;
    PushOutInstrument m_MountObject;
    
    /// <summary>
    /// EmissionModule is a struct that writes through to its particle system, so toggling this copy
    /// controls emission.
    /// </summary>
    ParticleSystem.EmissionModule m_Particle;
    protected override void Start () {
        base.Start();
        m_MountObject = GetComponent<PushOutInstrument>();
        m_Tween = GetComponent<TweenScale>();
        m_Particle = transform.Find("Particle System").GetComponent<ParticleSystem>().emission;
    }
    System.Collections.IEnumerator EnableParticles()
    {
        m_Particle.enabled = true;
        // Emission runs for 0.2 seconds and then stops.
        yield return new WaitForSeconds(0.2f);
        m_Particle.enabled = false;
    }
    public override void ActionClick (Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        if (m_MountObject.m_LastObject.Count == 0)
        {
            m_Tween.Reset();
            m_Tween.Play(true);
            StartCoroutine(EnableParticles());
        }
    }
}
