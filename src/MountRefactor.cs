/*
 * A mount variant that also remembers the trigger it is attached to and toggles its own 2D
 * colliders. Start captures the initial rotation and scale. ApplyMountVisual and its mirrored form
 * set the stored pose and turn the colliders off. ResetVisual restores rotation and scale and
 * turns the colliders back on.
 */
using System;
using UnityEngine;

public class MountRefactor : GravityObject
{
	protected override void Start()
	{
		base.Start();
		this.m_InitRotation = base.transform.localEulerAngles;
		this.m_InitScale = base.transform.localScale;
	}

	public virtual void SetParent(Transform t)
	{
		base.transform.SetParent(t);
	}

	/// <summary>
	/// Scale is reset according to the object. Objects with a ShoeMount return to unit scale, and
	/// objects whose name contains Shoe4 (18) keep their current scale. All others get the captured
	/// scale. Position is not restored.
	/// </summary>
	public virtual void ResetVisual(CharacterTrigger ct)
	{
		this.m_Trigger = null;
		base.transform.localEulerAngles = this.m_InitRotation;
		if (base.gameObject.name.Contains("Shoe4 (18)"))
		{
		}
		else if (base.GetComponent<ShoeMount>())
		{
			base.transform.localScale = Vector3.one;
		}
		else
		{
			base.transform.localScale = this.m_InitScale;
		}
		this.m_IsMounted = false;
		this.EnableColliders(true);
	}

	public virtual void ApplyMountVisual(CharacterTrigger ct)
	{
		this.m_Trigger = ct;
		this.m_IsMounted = true;
		base.transform.localEulerAngles = this.m_Rotation;
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = this.m_Position;
		this.EnableColliders(false);
	}

	public virtual void MountSound()
	{
		if (this.m_HasMountSound)
		{
			App._Instance.m_Sounds.PlayOneShot(this.m_SoundType);
		}
	}

	public virtual void ApplyReversedMountVisual(CharacterTrigger ct)
	{
		this.m_Trigger = ct;
		this.m_IsMounted = true;
		base.transform.localEulerAngles = new Vector3(this.m_Rotation.x, this.m_Rotation.y + 180f, this.m_Rotation.z);
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = new Vector3(this.m_Position.x * -1f, this.m_Position.y, this.m_Position.z * -1f);
		this.EnableColliders(false);
	}

	/// <summary>
	/// Has no effect while m_CanUnmount is true, which is its default, so only mounts that cannot
	/// be unmounted have their colliders toggled.
	/// </summary>
	protected void EnableColliders(bool value)
	{
		if (this.m_CanUnmount)
		{
			return;
		}
		Collider2D[] colliders = base.GetComponents<Collider2D>();
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = value;
		}
	}

	public ExpressionType m_Emotion;

	public bool m_HasMountSound;

	public SoundType m_SoundType;

	public bool m_IsMounted;

	public bool m_CanUnmount = true;

	public float m_MinDistance = 1f;

	public Vector3 m_Scale = new Vector3(1f, 1f, 1f);

	public Vector3 m_Position;

	public Vector3 m_Rotation;

	protected Vector3 m_InitRotation;

	protected Vector3 m_InitScale;

	public MountType m_Type;

	protected CharacterTrigger m_Trigger;
}
