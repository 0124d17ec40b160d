/*
 * Moves this object's first child onto the mounting character's left arm bone when mounted, using
 * the inspector position, rotation and m_Scale. On reset it puts the child back under this object
 * at its starting position. Start must run before either call, because it captures the child and
 * its position.
 */
using UnityEngine;

public class ClapperMount : InstrumentMount
{
	protected override void Start()
	{
		base.Start();
		this.m_SeconHand = base.transform.GetChild(0);
		this.m_InitialPosition = this.m_SeconHand.localPosition;
	}

	public override void ApplyMountVisual(CharacterTrigger ct)
	{
		base.ApplyMountVisual(ct);
		// The bone path is fixed, so the character hierarchy must contain it.
		this.m_SeconHand.SetParent(ct.m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1"));
		this.m_SeconHand.localPosition = this.m_MountPosition;
		this.m_SeconHand.localEulerAngles = this.m_MountRotation;
		this.m_SeconHand.localScale = this.m_Scale;
	}

	public override void ResetVisual(CharacterTrigger ct)
	{
		base.ResetVisual(ct);
		this.m_SeconHand.SetParent(base.transform);
		this.m_SeconHand.localPosition = this.m_InitialPosition;
		this.m_SeconHand.localEulerAngles = Vector3.zero;
		this.m_SeconHand.localScale = Vector3.one;
	}

	public Vector3 m_MountPosition;

	public Vector3 m_MountRotation;

	private Transform m_SeconHand;

	private Vector3 m_InitialPosition;
}
