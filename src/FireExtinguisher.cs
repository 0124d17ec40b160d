/*
 * A draggable fire extinguisher. While held, it plays its audio, tilts the nozzle and emits
 * particles. On release it stops all three. If it is released inside a holder trigger, it tweens
 * back to its start position.
 */
using UnityEngine;

public class FireExtinguisher : GravityObject
{
	public bool m_InTrigger;
	private Vector3 m_StartPosition;
	private ParticleSystem m_Particles;
	private TweenRotation m_TweenRotation;
	private TweenPosition m_TweenReturn;

	#region Base Callbacks

	protected override void Start()
	{
		// The start position is captured before base.Start and restored after it, so the scene
		// position is kept whatever the base does.
		m_StartPosition = transform.position;

		m_Particles = transform.Find("Fire_Extinguisher1/Particles").GetComponent<ParticleSystem>();
		m_TweenRotation = transform.Find("Fire_Extinguisher1").GetComponent<TweenRotation>();
		m_TweenReturn = GetComponent<TweenPosition>();


		ParticleSystem.EmissionModule emission = m_Particles.emission;
		emission.enabled = false;

		base.Start();

		transform.position = m_StartPosition;
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		// This assumes an AudioSource on the same object.
		GetComponent<AudioSource>().Play();

		EnableTweenRotation(true);
		ParticleSystem.EmissionModule emission = m_Particles.emission;
		emission.enabled = true;
		base.ActionDown(mousePosition);
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		GetComponent<AudioSource>().Stop();

		EnableTweenRotation(false);
		ParticleSystem.EmissionModule emission = m_Particles.emission;
		emission.enabled = false;
		base.ActionUp(mousePosition);

		// m_InTrigger is set by a holder's trigger callbacks.
		if (m_InTrigger)
		{
			EnableTweenReturn();
		}
	}
	#endregion

	#region Private Functions
	private void EnableTweenRotation(bool open)
	{
		// Opening tilts from 0 to -45 degrees on z, and closing goes back from -45 to 0.
		m_TweenRotation.from = new Vector3(0, 0, open ? 0 : -45);
		m_TweenRotation.to = new Vector3(0, 0, open ? -45 : 0);
		m_TweenRotation.Reset();
		m_TweenRotation.enabled = true;
	}

	private void EnableTweenReturn()
	{
		m_TweenReturn.from = transform.position;
		m_TweenReturn.to = m_StartPosition;
		m_TweenReturn.Reset();
		// Enabling the tween after Reset plays it from `from` to `to`.
		m_TweenReturn.enabled = true;
	}
	#endregion
}
