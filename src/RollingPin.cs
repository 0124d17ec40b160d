/*
 * A draggable rolling pin whose particle emission starts off and is switched off again on every
 * release.
 */
using UnityEngine;

public class RollingPin : GravityObject
{
	public bool m_InRollTrigger;
	public GameObject m_Trails;
	ParticleSystem m_Particle;

	protected override void Start()
	{
		base.Start();

		// Needs a child named Particle with a ParticleSystem; the emission module is a view onto
		// the system, so setting enabled on the local copy takes effect.
		m_Particle = transform.Find("Particle").GetComponent<ParticleSystem>();
		ParticleSystem.EmissionModule module =  m_Particle.emission;

		module.enabled = false;
	}

	public override void ActionUp (Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);

		ParticleSystem.EmissionModule module =  m_Particle.emission;
		module.enabled = false;
	}
}
