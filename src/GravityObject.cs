/*
 * Makes an interactable object fall to the ground. It applies gravity silently on Start, and with
 * sound when released, through the shared GravityManager. It also lets code toggle gravity and the
 * falling flag on every GravityObject component of one GameObject at once, and parents the object
 * to the elevator until it is next picked up.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ObjectBottom))]
public class GravityObject : MovingObject
{
	public bool m_UseGravity = true;

	public bool m_CanMakeGift = true;

	public bool m_CanRecycle = true;

	public SoundType m_PickSound;

	public SoundType m_DropSound = SoundType.Drop;

	public LayerMask m_Mask = 256;

	public UITweener.Method m_FallMethod = UITweener.Method.EaseIn;

	/// <summary>
	/// Default 256 is kept in the Inspector-serialised LayerMask used by all ground rays for this
	/// object.
	/// </summary>
	protected Vector2 m_GroundTarget;

	protected Collider2D m_Collider;

	[HideInInspector]
	public bool m_IsFalling;

	/// <summary>
	/// Invoked by GravityManager.HitGround after each landing, along with the delegates of sibling
	/// GravityObject components.
	/// </summary>
	public UITweener.OnFinished m_HitGroundDelegate;

	/// <summary>
	/// Runs Start directly, for objects set up before Unity would call Start itself.
	/// </summary>
	public void ManualInit()
	{
		this.Start();
	}

	protected override void Start()
	{
		base.Start();
		this.m_Collider = base.GetComponent<Collider2D>();
		if (this.m_UseGravity && !this.m_DontUseGravityOnStart)
		{
			this.ApplyGravity(false);
		}
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		this.ApplyDownOffset();
		Debug.Log("ActionDown");
		base.ActionDown(mousePosition);
		this.PickSound();
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		// The base release handling runs first, and then gravity drops the object from wherever it
		// was let go.
		base.ActionUp(mousePosition);
		if (this.m_UseGravity)
		{
			this.ApplyGravity(true);
		}
	}

	public virtual void ApplyGravity(bool withsound = true)
	{
		App._Instance.m_Gravity.ApplyGravity(this, withsound, default(Vector3));
	}

	public GameObject GetGroundObject()
	{
		List<RaycastHit2D> hits = new List<RaycastHit2D>();
		hits.Add(Physics2D.Raycast(this.m_Bottom.GetLeftSidePoint(), -Vector2.up, 100f, this.m_Mask));
		hits.Add(Physics2D.Raycast(this.m_Bottom.GetCenterPoint(), -Vector2.up, 100f, this.m_Mask));
		hits.Add(Physics2D.Raycast(this.m_Bottom.GetRightSidePoint(), -Vector2.up, 100f, this.m_Mask));
		return this.GetGroundObject(hits);
	}

	/// <summary>
	/// Uses the same nearest-hit rule as GravityManager, with ties going to the later of the left,
	/// centre and right rays.
	/// </summary>
	private GameObject GetGroundObject(List<RaycastHit2D> hits)
	{
		int nearestIndex = 0;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < hits.Count; i++)
		{
			if (hits[i].collider != null && hits[i].distance <= nearestDistance)
			{
				nearestDistance = hits[i].distance;
				nearestIndex = i;
			}
		}
		return hits[nearestIndex].collider.gameObject;
	}

	/// <summary>
	/// Sets the flag on every GravityObject component on this GameObject, so subclasses and
	/// siblings agree.
	/// </summary>
	public void EnableGravity(bool value)
	{
		GravityObject[] components = base.gameObject.GetComponents<GravityObject>();
		for (int i = 0; i < components.Length; i++)
		{
			components[i].m_UseGravity = value;
		}
		this.m_UseGravity = value;
	}

	public void SetFalling(bool value)
	{
		GravityObject[] components = base.gameObject.GetComponents<GravityObject>();
		for (int i = 0; i < components.Length; i++)
		{
			components[i].m_IsFalling = value;
		}
		this.m_IsFalling = value;
	}

	public void MoveToElevator()
	{
		base.transform.SetParent(App._Instance.m_Camera.m_ElevatorCollider.transform);
		// The object rides the elevator until the next pick-up, which reparents it to the camera's
		// current floor and removes this handler.
		AddEvent(ActionType.Down, base.gameObject, delegate
		{
			int index = App._Instance.m_Camera.m_Floor;
			transform.SetParent(App._Instance.m_Camera.m_FloorObjects[index].transform);
			RemoveEvent(ActionType.Down, base.gameObject);
		}, 1f);
	}

	public virtual void PickSound()
	{
		App._Instance.m_Sounds.PlayOneShot(this.m_PickSound, 1f, default(Vector2));
	}

	public virtual void DropSound()
	{
		App._Instance.m_Sounds.PlayOneShot(this.m_DropSound, 1f, default(Vector2));
	}
}
