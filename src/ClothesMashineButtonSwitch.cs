/*
 * A machine button that sinks to m_OnPosition while pressed. On release it plays its sound, moves
 * the sibling Logos selector by m_Step and springs back to the position captured in Start.
 */
using UnityEngine;

public class ClothesMashineButtonSwitch : InteractableObject
{
	protected override void Start()
	{
		this.m_OffPosition = base.transform.localPosition;
		// Requires a sibling named Logos that has a ClothesMashineLogos; this lookup runs once,
		// before base.Start.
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
		App._Instance.m_Sounds.PlayOneShot(this.m_Sound);
		this.SwitchIcon();
		base.transform.localPosition = this.m_OffPosition;
	}

	public override void ActionClick(Vector3 mousePosition)
	{
		base.ActionClick(mousePosition);
	}

	private void SwitchIcon()
	{
		this.m_Logos.SwitchLogo(this.m_Step);
	}

	public SoundType m_Sound;

	private Vector3 m_OffPosition;

	public Vector3 m_OnPosition;

	public int m_Step;

	private ClothesMashineLogos m_Logos;
}
