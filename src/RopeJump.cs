/*
 * A self-animating mount that plays its sound and shows two particle children while mounted, and
 * stops them on reset. Its Animator's OnGround flag is cleared on press and set again by the
 * hit-ground callback.
 */
using UnityEngine;

public class RopeJump : SelfAnimating
{
	GameObject m_Particle1;
	GameObject m_Particle2;

	protected override void Start()
	{
		base.Start();

		m_Particle1 = transform.Find("Particle1").gameObject;
		m_Particle2 = transform.Find("Particle2").gameObject;

		// Runs when the object lands, returning the Animator to its grounded state.
		m_HitGroundDelegate = delegate() 
		{
			m_Animator.SetBool("OnGround", true);
		};
	}

	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		GetComponent<AudioSource>().Play();

		base.ApplyMountVisual(ct);


		// Both children are switched off again in ResetVisual.
		m_Particle1.SetActive(true);
		m_Particle2.SetActive(true);
	}

	public override void ActionDown (Vector3 mousePosition)
	{
		m_Animator.SetBool("OnGround", false);

		base.ActionDown(mousePosition);

	}

	public override void ResetVisual(CharacterTrigger ct)
	{
		GetComponent<AudioSource>().Stop();

		base.ResetVisual(ct);

		m_Particle1.SetActive(false);
		m_Particle2.SetActive(false);
	}
}
