/*
 * Holds the pose a mountable object takes when attached. ApplyMountVisual sets the stored local
 * rotation, scale and position and plays a pickup sound. ResetVisual restores the rotation and
 * scale captured in Start, but not the position.
 */
using UnityEngine;

public class Mount : GravityObject
{
	protected override void Start()
	{
		base.Start();
		this.m_StartRotation = base.transform.localEulerAngles;
		this.m_StartScale = base.transform.localScale;
		this.m_AutoDestructExtraEvent = false;
	}

	/// <summary>
	/// When a trigger is given, the object also adopts the floor of that trigger's parent.
	/// </summary>
	public virtual void ResetVisual(CharacterTrigger trigger = null)
	{
		if (trigger != null)
		{
			this.m_Floor = trigger.m_Parent.m_Floor;
		}
		base.transform.localEulerAngles = this.m_StartRotation;
		base.transform.localScale = this.m_StartScale;
		this.m_IsMounted = false;
	}

	public virtual void ApplyMountVisual(CharacterTrigger trigger = null)
	{
		this.PlayMountSound();
		this.m_IsMounted = true;
		base.transform.localEulerAngles = this.m_Rotation;
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = this.m_Position;
	}

	/// <summary>
	/// Mirrors the pose for the opposite side: the y rotation gains 180 degrees and the x and z
	/// positions flip, so (0.2, 0.1, 0.3) becomes (-0.2, 0.1, -0.3).
	/// </summary>
	public virtual void ApplyReversedMountVisual(CharacterTrigger trigger = null)
	{
		this.PlayMountSound();
		this.m_IsMounted = true;
		base.transform.localEulerAngles = new Vector3(this.m_Rotation.x, this.m_Rotation.y + 180f, this.m_Rotation.z);
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = new Vector3(this.m_Position.x * -1f, this.m_Position.y, this.m_Position.z * -1f);
	}

	public virtual void PlayMountSound()
	{
		App._Instance.m_Sounds.PlayOneShot(SoundType.PickHand);
	}

	public bool m_IsMounted;

	public MountType m_Type;

	public Vector3 m_Scale = new Vector3(1f, 1f, 1f);

	public Vector3 m_Position;

	public Vector3 m_Rotation;

	public int m_InTriggerCount;

	private Vector3 m_StartRotation;

	private Vector3 m_StartScale;
}
