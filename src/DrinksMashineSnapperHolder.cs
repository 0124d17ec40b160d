/*
 * Runs a drink machine's pour sequence. When an object is moved into this holder, it slides under
 * the holder and becomes a child of it. When that tween finishes, a coroutine can play the machine
 * animation, then waits. It then turns on this holder's particle emission, tints the object's
 * FillWaterToGlass and raises its level over about a hundred frames. Finally it stops the emission
 * and plays a closing sound.
 */
using UnityEngine;
using System.Collections;

public class DrinksMashineSnapperHolder : SnapperHolder
{
	public bool m_Animate;
	public SoundType m_AnimationSound;
	public SoundType m_FillSound;

	public ParticleSystem m_Particle;

	#region Base Callbacks

	protected override void Start()
	{
		base.Start();

		// Emission starts off, so particles show only while a pour is running.
		ParticleSystem.EmissionModule emission = m_Particle.emission;
		emission.enabled = false;
	}

	protected override void MoveToHolder(GameObject g, Vector3 offset = new Vector3(), bool withsound = true)
	{
		// The holder position is pushed 0.1 toward the camera on z. The object's bottom centre is
		// subtracted so that its bottom, not its pivot, lands on the holder, and then the caller's
		// offset is added.
		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f) - g.GetComponent<ObjectBottom>().m_Center + offset;

		TweenPosition.Begin(g, 0.3f, pos, g.transform.position, () =>
		{
			// The pour starts only after the 0.3 s move tween has finished.
			StartCoroutine(EnableParticles(g));
		}, UITweener.Method.EaseInOut);

		g.transform.SetParent(transform);
	}

	#endregion

	#region Private Voids

	private IEnumerator EnableParticles(GameObject g)
	{
		GameObject tempSound = null;

		if (m_Animate)
		{
			App._Instance.m_Sounds.PlayOneShot(m_AnimationSound);
			transform.parent.GetComponent<Animator>().Play("CoffeMashine");
		}

		// A parent named "CoffeMashine" waits 1.9 s before pouring; any other parent waits 0.5 s.
		if (transform.parent.name == "CoffeMashine")
		{
			yield return new WaitForSeconds(1.9f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}

		// This queues a Down handler on the object, keyed by this holder. When the object is next
		// grabbed, it leaves the holder and goes under the container of the floor given by
		// m_Floor.
		g.GetComponent<InteractableObject>().AddEvent(ActionType.Down, gameObject, () =>
		{
			g.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
		}, 5f);

		ParticleSystem.EmissionModule emission = m_Particle.emission;
		emission.enabled = true;

		// The looping fill sound is made only without animation, because the animated path has
		// already played m_AnimationSound.
		if (!m_Animate)
		{
			tempSound = App._Instance.m_Sounds.CreateAudioShot(m_FillSound);
		}
		FillWaterToGlass glass = g.GetComponent<FillWaterToGlass>();
		glass.SetColor(m_Particle.startColor);
		float value = 0;
		// Each frame adds 0.01 until value passes 1, so about 101 frames. The glass clamps its own
		// level, so extra steps change nothing.
		while (value <= 1)
		{
			glass.SetWaterLevel(0.01f);
			value += 0.01f;
			yield return null;
		}

		// tempSound is non-null only on the non-animated path.
		if (tempSound != null)
		{
			Destroy(tempSound);
		}
		emission.enabled = false;

		App._Instance.m_Sounds.PlayOneShot(SoundType.CoffeMashine3);
	}

	#endregion
}
