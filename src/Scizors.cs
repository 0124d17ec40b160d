/*
 * Cuts hair on a head while the scissors are pressed over a HatTrigger. Entering the trigger
 * starts particles and a cutting sound, and holding in place builds a timer in ActionStay. When
 * the timer passes its limit, a hair particle burst is spawned. Half a second later a coroutine
 * hides the active style under the head's Hair object and shows the next non-Afro style in the
 * same colour, with a facial reaction. Releasing the scissors or leaving the head stops the sounds
 * and effects and resets the timer state.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class Scizors : InteractableObject
{
	/// <summary>
	/// Set once a cut has started; it raises the wait for the next cut from 1.5 to 3.5 seconds
	/// until release or leaving the head.
	/// </summary>
	bool m_SecondHair;
	AudioSource m_Source;
	AudioSource m_Source2;
	ParticleSystem.EmissionModule m_Particle;

	public ExpressionType m_Emotion;

	TweenRotation m_TweenRotation;

	float m_Timer;

	HatTrigger m_Trigger;

	protected override void Start()
	{
		// Needs two AudioSources: the first plays while over a HatTrigger, the second from press
		// to release.
		m_Source = GetComponents<AudioSource>()[0];
		m_Source2 = GetComponents<AudioSource>()[1];
		m_Particle = transform.Find ("SoundParticle").GetComponent<ParticleSystem>().emission;
		m_TweenRotation = transform.Find ("Scizors2").GetComponent<TweenRotation>();
		base.Start();
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		// Contacts made while not pressed are ignored, so a dragged-in but released pair cuts
		// nothing and never gets a trigger.
		if (!m_Pressed)
			return;

		HatTrigger ht = c.GetComponent<HatTrigger>();

		if (ht != null)
		{
			m_Particle.enabled = true;
			m_Source.Play();
			m_Trigger = ht;
			m_Timer = 0;
		}
	}
	
	void OnTriggerExit2D(Collider2D c)
	{
		HatTrigger ht = c.GetComponent<HatTrigger>();
		
		if (ht != null)
		{
			m_Particle.enabled = false;
			m_Source.Stop();
			m_Trigger = null;
			m_Timer = 0;
			m_SecondHair = false;
		}
	}

	public override void ActionDown (Vector3 mousePosition)
	{
		base.ActionDown (mousePosition);
		m_TweenRotation.enabled = true;
		m_Source2.Play();
	}

	public override void ActionStay (Vector3 mousePosition)
	{
		base.ActionStay (mousePosition);

		if (m_Trigger != null)
		{
			m_Timer += Time.deltaTime;

			// Holding still over a head for 6 seconds cuts at about 1.5 s, then again at about 5
			// s, since the timer resets after each cut.
			if (m_Timer > (!m_SecondHair ? 1.5f : 3.5f))
			{
				CreateEffect();
				// The coroutine sets m_SecondHair before its first yield, so the longer wait
				// applies at once.
				StartCoroutine(ChangeHair());
				m_Timer = 0;
			}
		}
		else
			m_Timer = 0;
	}
	
	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		m_TweenRotation.enabled = false;
		// Returns the snipping blade to its rest angle of 11 degrees on Z.
		m_TweenRotation.transform.localEulerAngles = new Vector3(0, 0, 11);
		m_Particle.enabled = false;
		m_Source.Stop();
		m_Source2.Stop();
		m_SecondHair = false;
	}

	private IEnumerator ChangeHair()
	{
		m_SecondHair = true;

		yield return new WaitForSeconds(0.5f);

		int activeIndex = 0;

		// Checked again after the delay because the scissors may have left the head in the
		// meantime.
		if (m_Trigger != null)
		{
			// Children of the head's Hair object in hierarchy order; index 0 is used when none is
			// active.
			Transform[] styles = m_Trigger.transform.Find("Hair").Cast<Transform>().ToArray();
			for (int i = 0; i < styles.Length; i++)
			{
				if (styles[i].gameObject.activeSelf)
				{
					activeIndex = i;
					break;
				}
			}

			App._Instance.m_Sounds.PlayOneShot(SoundType.DiscoOn);
			Color col = styles[activeIndex].GetComponent<SpriteRenderer>().color;
			styles[activeIndex].gameObject.SetActive(false);
			
			m_Trigger.m_Parent.PlayFacialExpression(m_Emotion);

			// Steps forward cyclically past names containing Afro: with 4 children, the active one
			// at 3 and child 0 named Afro, child 1 is shown next.
			int nextIdx = 1;
			while (styles[(activeIndex + nextIdx) % styles.Length].name.Contains ("Afro"))
			{
				nextIdx++;
			}

			Transform t = styles[(activeIndex + nextIdx) % styles.Length];
			// The old style's colour carries over to the new style and to each of its children.
			t.GetComponent<SpriteRenderer>().color = col;
			
			foreach(Transform i in t)
			{
				i.GetComponent<SpriteRenderer>().color = col;
			}
			
			styles[(activeIndex + nextIdx) % styles.Length].gameObject.SetActive(true);
		}
	}

	private void CreateEffect()
	{
		// Clones the HairParticles child, attaches the clone to the head at a fixed offset and
		// activates it.
		GameObject g = Instantiate(transform.Find("HairParticles").gameObject);
		g.transform.SetParent(m_Trigger.transform);
		g.transform.localPosition = new Vector3 (0, 0.2f, 0.1f);
		g.SetActive(true);
	}
}
