/*
 * A gift box that, when clicked while not mounted, scales up to 1.4 and then releases m_Object.
 * The object gets this box's floor, is reparented to the current floor and activated at m_Scale
 * with gravity, and receives an ActionUp; then particles play and the box destroys itself.
 * OnEnable picks random box and ribbon colours.
 */
using UnityEngine;
public class GiftBox : InteractableObject
{
	public Vector3 m_Scale;
	public GameObject m_Object;
	public float m_Timer;
	public Vector3 m_LastPos;
	public Color[] m_BoxColors;
	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);
		if (!GetComponent<ArmsUpMount>().m_IsMounted)
		{
			Explode();
		}
	}
	private void Explode()
	{
		App._Instance.m_Sounds.PlayOneShot(SoundType.GiftBoxPopUp);
		UITweener.OnFinished tweenEnd = () =>
		{
			m_Object.GetComponent<InteractableObject>().m_Floor = m_Floor;
			m_Object.GetComponent<GravityObject>().EnableGravity(true);
			Debug.Log(App._Instance.m_Camera.GetCurrentFloorObject().name);
			m_Object.transform.SetParent(App._Instance.m_Camera.GetCurrentFloorObject().transform);
			m_Object.SetActive(true);
			m_Object.transform.localScale = m_Scale;
			m_Object.GetComponent<GravityObject>().ActionUp(Input.mousePosition);
			GameObject particle = transform.Find("Particle_flow").gameObject;
			particle = Instantiate(particle, transform.position, transform.rotation);
			particle.SetActive(true);
			// The particle copy is destroyed after 2 seconds, independently of the box.
			Destroy(particle, 2);
			App._Instance.m_Particles.CreateParticle(ParticleType.ClothesWear, transform.position, 2);
			Destroy(gameObject);
		};
		TweenScale.Begin(gameObject, 0.4f, Vector3.one, Vector3.one * 1.4f, tweenEnd);
	}
	private void OnEnable()
	{
		SpriteRenderer spriteBox = GetComponent<SpriteRenderer>();
		SpriteRenderer spriteRibbon = transform.GetChild(0).GetComponent<SpriteRenderer>();
		int first = Random.Range(0, m_BoxColors.Length);
		spriteBox.color = m_BoxColors[first];
		int second = Random.Range(0, m_BoxColors.Length);
		spriteRibbon.color = m_BoxColors[second];
		// Rerolls the ribbon colour until it differs from the box; with a single colour both share
		// it. At least one colour is required.
		while (second == first && m_BoxColors.Length > 1)
		{
			second = Random.Range(0, m_BoxColors.Length);
			if (second != first)
			{
				spriteRibbon.color = m_BoxColors[second];
			}
		}
	}
}
