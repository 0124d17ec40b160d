/*
 * Pressing tilts the object by m_Angle degrees and starts its particles; releasing stops the
 * particles. The tilt is undone only when no extra Up event is found.
 */
using UnityEngine;

public class Tomato : GravityObject
{
    protected ParticleSystem m_Particles;

    public float m_Angle = 35f;

    protected override void Start()
    {
        base.Start();
        // Requires a child named Particle; emission starts off.
        m_Particles = transform.Find("Particle").GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = false;
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        TweenRotation.Begin(gameObject, .2f, new Vector3(0, 0, m_Angle));
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = true;
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = false;

        // Takes the first InteractableObject on this object, which may be this component. The
        // rotation goes back to zero only when GetClosestEvent returns null for its
        // m_ExtraUpEvent; otherwise the tilt is kept.
        InteractableObject interactableObject = GetComponents<InteractableObject>()[0];
        ActionDelegate auxAction = interactableObject.GetClosestEvent(ref interactableObject.m_ExtraUpEvent, false, false);
        if (auxAction == null)
        {
            TweenRotation.Begin(gameObject, .2f, new Vector3(0, 0, 0));
        }        
    }
}
