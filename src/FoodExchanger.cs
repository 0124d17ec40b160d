/*
 * A machine that swaps a dropped food item for another prefab. When an item tagged FoodExchangable
 * or FoodExchangableNoEat enters the trigger, an Up handler is attached to it. Releasing the item
 * there plays the sound and, for a ChangableObject that accepts it, locks the machine. The item is
 * then pulled to DestroyPosition while it shrinks and is destroyed, after which the animation and
 * particles play and, 2.4 seconds later, the output spawns at CreatePosition. m_CanChange stays
 * false from the match until the spawn tween ends, so both trigger handlers are ignored in
 * between.
 */
using System.Collections;
using UnityEngine;
public class FoodExchanger : InteractableObject
{
	public SoundType m_Sound;
	private ParticleSystem m_ParticleTop;
	private ParticleSystem m_Particles;
	public ChangableObject[] m_Changables;
	private GameObject m_CreateObject;
	private GameObject m_CurrentTargetObject;
	private Transform m_DestroyPosition;
	private Transform m_CreatePosition;
	private bool m_CanChange = true;
	protected override void Start()
	{
		base.Start();
		m_DestroyPosition = transform.Find("DestroyPosition");
		m_CreatePosition = transform.Find("CreatePosition");
		m_Particles = transform.Find("Particle").GetComponent<ParticleSystem>();
		m_ParticleTop = transform.Find("Particle_flow").GetComponent<ParticleSystem>();
	}
	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);
		GetComponent<Animation>().Play();
		StartCoroutine(AnimateParticle());
		App._Instance.m_Sounds.PlayOneShot(m_Sound);
	}
	private void OnTriggerEnter2D(Collider2D c)
	{
		if (!m_CanChange)
		{
			return;
		}
		if (c.CompareTag("FoodExchangable") || c.CompareTag("FoodExchangableNoEat"))
		{
			m_CurrentTargetObject = c.gameObject;
			// The handler is keyed by this machine, so OnTriggerExit2D can remove it if the item
			// leaves before release.
			m_CurrentTargetObject.GetComponent<InteractableObject>().AddEvent(ActionType.Up, gameObject, () =>
			{
				App._Instance.m_Sounds.PlayOneShot(m_Sound);
				for (int i = 0; i < m_Changables.Length; i++)
				{
					if (m_Changables[i].IsInputEqual(c.gameObject))
					{
						m_CanChange = false;
						m_CurrentTargetObject = c.gameObject;
						m_CreateObject = m_Changables[i].GetOutput();
						DestroyObject();
					}
				}
			}, 5f);
		}
	}
	private void OnTriggerExit2D(Collider2D c)
	{
		if (!m_CanChange)
		{
			return;
		}
		if (c.CompareTag("FoodExchangable") || c.CompareTag("FoodExchangableNoEat"))
		{
			c.GetComponent<InteractableObject>().RemoveEvent(ActionType.Up, gameObject);
		}
		if (c.gameObject == m_CurrentTargetObject)
		{
			m_CurrentTargetObject = null;
		}
	}
	private void DestroyObject()
	{
		m_CurrentTargetObject.GetComponent<GravityObject>().EnableGravity(false);
		Destroy(m_CurrentTargetObject.GetComponent<ObjectInstanceCreator>());
		// Copies the item's x and y with the destroy position's depth; this point and
		// DestroyPosition are the ends of the 0.3 second move, which calls AnimateMashine when
		// done.
		Vector3 position = new Vector3(m_CurrentTargetObject.transform.position.x, m_CurrentTargetObject.transform.position.y, m_DestroyPosition.position.z);
		TweenPosition.Begin(m_CurrentTargetObject, 0.3f, m_DestroyPosition.position, position, AnimateMashine);
		TweenScale.Begin(m_CurrentTargetObject, 0.2f, m_CurrentTargetObject.transform.localScale, Vector3.one * 0.1f, 0.1f, UITweener.Method.EaseIn);
	}
	private void AnimateMashine()
	{
		Destroy(m_CurrentTargetObject);
		GetComponent<Animation>().Play();
		// The output appears 2.4 seconds after the item is destroyed, while AnimateParticle runs
		// alongside.
		Invoke("CreateObject", 2.4f);
		StartCoroutine(AnimateParticle());
	}
	private IEnumerator AnimateParticle()
	{
		// Bursts the top particles for 0.1 s, waits 0.9 s, then runs the main particles for 1.4 s:
		// 2.4 s in total, the same as the CreateObject delay.
		var emistionTop = m_ParticleTop.emission;
		emistionTop.enabled = true;
		var emision = m_Particles.emission;
		yield return new WaitForSeconds(0.1f);
		emistionTop.enabled = false;
		yield return new WaitForSeconds(0.9f);
		emision.enabled = true;
		yield return new WaitForSeconds(1.4f);
		emision.enabled = false;
	}
	private void CreateObject()
	{
		Vector3 startPos = m_CreateObject.transform.position;
		// A random x offset in the range -0.2 to 0.2 is added to both ends of the spawn move.
		Vector3 addX = new Vector3(Random.Range(-0.2f, 0.2f), 0, 0);
		GameObject g = Instantiate(m_CreateObject, m_CreatePosition.position, Quaternion.identity);
		TweenScale.Begin(g, 0.3f, Vector3.one * 0.1f, Vector3.one, 0, UITweener.Method.EaseOut);
		TweenPosition.Begin(g, 0.3f, startPos + addX, m_CreatePosition.position + addX, () =>
		{
			m_CanChange = true;
		});
		m_CreateObject = null;
	}
}
