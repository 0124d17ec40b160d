/*
 * Turns dough into pizza by rolling. While a rolling pin overlaps a duplicated dough, the pin's
 * particles run. Enough pin movement swaps the dough sprite for a Pizza child, with a puff and a
 * sound.
 */
using UnityEngine;
using System.Collections;

public class Dough : MonoBehaviour
{
	public int m_ProductCount;
	public bool m_Rolled;

	private RollingPin m_Pin;
	private Vector3 m_LastPosition;
	public float m_Timer;
	
	private void OnTriggerEnter2D(Collider2D c)
	{
		// Only copies made by ObjectInstanceCreator react, and nothing reacts once the dough is
		// rolled.
		if(!m_Rolled && GetComponent<ObjectInstanceCreator>().m_Dublicated)
		{
			RollingPin pin = c.GetComponent<RollingPin>();
			if(pin != null)
			{
				m_Pin = pin;
				ParticleSystem.EmissionModule particleEmission = m_Pin.transform.Find("Particle").GetComponent<ParticleSystem>().emission;

				particleEmission.enabled = true;

				m_Pin.m_InRollTrigger = true;
			}
		}
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		if(!m_Rolled && c.GetComponent<RollingPin>() == m_Pin)
		{
			if(m_Pin != null)
			{
				ParticleSystem.EmissionModule particleEmission = m_Pin.transform.Find("Particle").GetComponent<ParticleSystem>().emission;

				particleEmission.enabled = false;

				m_Pin.m_InRollTrigger = false;
			}
			m_Pin = null;
		}
	}

	private void Update()
	{
		if(!m_Rolled && m_Pin != null)
		{
			if(GetComponent<ObjectInstanceCreator>().m_Dublicated && m_LastPosition != m_Pin.transform.position)
			{
				// Time counts only on frames where the pin moved at least 0.05 units from the last
				// recorded position. A still pin adds nothing, and a slow pin adds one frame per
				// 0.05 units travelled.
				if(Vector3.Distance(m_LastPosition,m_Pin.transform.position) >= 0.05f)
				{
					m_LastPosition = m_Pin.transform.position;
					m_Timer += Time.deltaTime;

					// Rolling needs over 1.3 s of such frames; at 60 frames per second that is 79
					// moving frames.
					if(m_Timer > 1.3f)
					{
						StartCoroutine(AnimateTrails());

						GetComponent<TweenSpriteColor>().enabled = true;
						GetComponent<SpriteRenderer>().enabled = false;
						transform.Find("Pizza").gameObject.SetActive(true);
						// Once m_Rolled is set, Update and both trigger handlers do nothing more.
						m_Rolled = true;
						transform.localScale = Vector3.one;

						ParticleSystem.EmissionModule particleEmission = m_Pin.transform.Find("Particle").GetComponent<ParticleSystem>().emission;

						particleEmission.enabled = false;

						transform.Find("Particle_Puff").gameObject.SetActive(true);

						App._Instance.m_Sounds.PlayOneShot(SoundType.Bling);
					}
				}
			}
		}
	}

	private IEnumerator AnimateTrails()
	{
		yield return new WaitForSeconds(0.4f);

		yield return new WaitForSeconds(0.6f);
	}
}
