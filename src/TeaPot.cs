/*
 * Pours while held. Pressing tilts the pot to 36 degrees and starts the particle stream, each held
 * frame casts a short ray down from the spout, and releasing tilts the pot back and stops the
 * stream. Any FillableWater hit on m_MaskWater gets the pot's colour and a level step equal to
 * that frame's delta time, so filling follows how long the pot is held over it.
 */
using UnityEngine;

public class TeaPot : GravityObject
{
    public Color m_Color;

    public LayerMask m_MaskWater;

    private ParticleSystem m_Particles;

    protected override void Start()
    {
        base.Start();
        // Requires a child named Particle. Emission starts off, so nothing pours until the pot is
        // pressed.
        m_Particles = transform.Find("Particle").GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = false;
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        TweenRotation.Begin(gameObject, .2f, new Vector3(0, 0, 36));
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = true;
    }
    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        // The ray starts 0.1 below the particle origin, reaches 0.5 further down, and only hits
        // layers in m_MaskWater.
        var hit = Physics2D.Raycast(m_Particles.transform.position + Vector3.up * -0.1f, Vector3.up * -1, .5f, m_MaskWater);
        Debug.DrawRay(m_Particles.transform.position + Vector3.up * -0.1f, Vector3.up * -1);
        if (hit.collider != null) {
            FillableWater fillableWater = hit.collider.GetComponent<FillableWater>();
            if (fillableWater != null) {
                fillableWater.SetColor(m_Color);
                fillableWater.SetWaterLevel(Time.deltaTime);
            }
        }
    }
    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        TweenRotation.Begin(gameObject, .2f, new Vector3(0, 0, 0));
        ParticleSystem.EmissionModule em = m_Particles.emission;
        em.enabled = false;
    }
}
