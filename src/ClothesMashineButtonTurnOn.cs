/*
 * A machine start button that sinks while pressed. On release it plays a sound and runs a timed
 * sequence on its parent: the parent animation, doors opening, particles on, the selected logo
 * applied to the clothes in the sibling SnapperHolder, particles off and doors closed. The logo
 * index comes from the sibling Logos component found in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothesMashineButtonTurnOn : InteractableObject
{
	protected override void Start()
	{
		this.m_OffPosition = base.transform.localPosition;
		this.m_Snapper = base.transform.parent.Find("SnapperHolder").GetComponent<SnapperHolder>();
		this.m_Logos = base.transform.parent.Find("Logos").GetComponent<ClothesMashineLogos>();
		base.Start();
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		base.ActionDown(mousePosition);
		base.transform.localPosition = this.m_OnPosition;
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp(mousePosition);
		App._Instance.m_Sounds.PlayOneShot(SoundType.ClothesMashine1);
		base.StartCoroutine(this.Animate());
		base.transform.localPosition = this.m_OffPosition;
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);
	}

	/// <summary>
	/// Does nothing when no clothes are snapped, when their parameters forbid logos, or when they
	/// have no LogoPositions child. Otherwise it hides every logo position except the one at the
	/// selected index and stores that index on the clothes' own ClothesMashineLogos.
	/// </summary>
	private void CreateLogo()
	{
		Snapper snapObject = this.m_Snapper.m_SnapObject;
		if (snapObject == null)
		{
			return;
		}
		if (!this.m_Snapper.m_SnapObject.GetComponent<ClothesSnapper>().m_Parameters.m_CanAddLogo)
		{
			return;
		}
		Transform logoPositions = snapObject.transform.Find("LogoPositions");
		if (logoPositions == null)
		{
			return;
		}
		for (int i = 0; i < logoPositions.childCount; i++)
		{
			if (logoPositions.GetChild(i).gameObject.activeSelf)
			{
				logoPositions.GetChild(i).gameObject.SetActive(false);
			}
		}
		// The selected index must be below the number of LogoPositions children.
		logoPositions.GetChild(this.m_Logos.GetIndex()).gameObject.SetActive(true);
		logoPositions.GetComponent<ClothesMashineLogos>().m_Index = this.m_Logos.GetIndex();
	}

	/// <summary>
	/// The delays add up to 3.1 seconds. The doors open 0.7 s after the trigger, particles start 1
	/// s later, the logo is applied 0.2 s into emission, particles stop 1.1 s after that and the
	/// doors close 0.1 s later.
	/// </summary>
	private IEnumerator Animate()
	{
		ParticleSystem.EmissionModule particleEmission = base.transform.parent.Find("Particle").GetComponent<ParticleSystem>().emission;
		ParticleSystem.EmissionModule particle2Emission = base.transform.parent.Find("Particle2").GetComponent<ParticleSystem>().emission;
		base.transform.parent.GetComponent<Animator>().SetTrigger("Animate");
		yield return new WaitForSeconds(0.7f);
		base.transform.parent.Find("DoorSlide").GetComponent<Animator>().Play("ClothesMashineDoorsOpen");
		yield return new WaitForSeconds(1f);
		particleEmission.enabled = true;
		particle2Emission.enabled = true;
		yield return new WaitForSeconds(0.2f);
		this.CreateLogo();
		yield return new WaitForSeconds(1.1f);
		particleEmission.enabled = false;
		particle2Emission.enabled = false;
		yield return new WaitForSeconds(0.1f);
		base.transform.parent.Find("DoorSlide").GetComponent<Animator>().Play("ClothesMashineDoors");
		yield break;
	}

	private Vector3 m_OffPosition;

	public Vector3 m_OnPosition;

	private SnapperHolder m_Snapper;

	private ClothesMashineLogos m_Logos;
}
