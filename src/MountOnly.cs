/*
 * An interactable that, while held, collects overlapping objects whose tag is listed in
 * m_AvailableTags. On release it attaches to the nearest of them it can see: gravity and ordering
 * are disabled, it is parented to the target and the stored pose is applied. Pressing it again
 * while mounted detaches it only if m_IsUnmountable is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MountOnly : InteractableObject
{
	private void OnTriggerEnter2D(Collider2D c)
	{
		if (!this.CanAddToTarget(c.gameObject))
		{
			return;
		}
		this.m_Targets.Add(c.gameObject);
		this.RemoveEvent(ActionType.Up, base.gameObject);
	}

	/// <summary>
	/// Targets are removed only while the object is held; an exit after release leaves the list
	/// unchanged.
	/// </summary>
	private void OnTriggerExit2D(Collider2D c)
	{
		if (!this.m_Pressed)
		{
			return;
		}
		GameObject target = c.gameObject;
		if (target == null)
		{
			return;
		}
		if (!this.m_Targets.Contains(target))
		{
			return;
		}
		this.m_Targets.Remove(target);
	}

	/// <summary>
	/// Retries the enter check about once a second, so an object that was already overlapping when
	/// pressing started can still become a target.
	/// </summary>
	private void OnTriggerStay2D(Collider2D c)
	{
		if (this.m_Timer > 1f)
		{
			this.OnTriggerEnter2D(c);
			this.m_Timer = 0f;
		}
		else
		{
			this.m_Timer += Time.deltaTime;
		}
	}

	public override void ActionDown(Vector3 mousePosition)
	{
		if (this.m_IsMounted && this.m_IsUnmountable)
		{
			base.GetComponent<GravityObject>().EnableGravity(true);
			this.EnableOrder(true);
			base.transform.SetParent(null);
			this.ResetVisual();
			this.m_CurrentMount = null;
			this.m_IsMounted = false;
		}
		base.ActionDown(mousePosition);
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		this.SetClosestTarget();
		if (this.m_CurrentMount)
		{
			base.GetComponent<GravityObject>().EnableGravity(false);
			this.EnableOrder(false);
			base.transform.SetParent(this.m_CurrentMount.transform);
			this.ApplyMountVisual(true);
		}
		base.ActionUp(mousePosition);
	}

	public virtual void ApplyMountVisual(bool withsound = true)
	{
		this.m_IsMounted = true;
		base.transform.localEulerAngles = this.m_Rotation;
		base.transform.localScale = this.m_Scale;
		base.transform.localPosition = this.m_Position;
	}

	public virtual void ResetVisual()
	{
	}

	/// <summary>
	/// Picks the closest target within m_MinDistance whose ray hit lands on that target itself.
	/// Each accepted target shrinks the limit, so with a limit of 1 and clear targets at 0.8 and
	/// 0.5, the one at 0.5 wins in either order. With no candidate, m_CurrentMount stays null and
	/// ActionUp does not mount.
	/// </summary>
	protected virtual void SetClosestTarget()
	{
		this.m_CurrentMount = null;
		if (this.m_Targets.Count == 0)
		{
			return;
		}
		float closestDistance = this.m_MinDistance;
		for (int i = 0; i < this.m_Targets.Count; i++)
		{
			if (closestDistance > Vector2.Distance(base.transform.position, this.m_Targets[i].transform.position))
			{
				Ray ray = new Ray(base.transform.position, this.m_Targets[i].transform.position - base.transform.position);
				Debug.DrawRay(base.transform.position, this.m_Targets[i].transform.position - base.transform.position, Color.white, 1f);
				if (!(Physics2D.GetRayIntersection(ray).transform != this.m_Targets[i].transform))
				{
					this.m_CurrentMount = this.m_Targets[i];
					closestDistance = Vector2.Distance(base.transform.position, this.m_Targets[i].transform.position);
				}
			}
		}
	}

	protected virtual bool CanAddToTarget(GameObject g)
	{
		return this.m_Pressed && !this.m_IsMounted && !this.m_Targets.Contains(g) && this.m_AvailableTags.Contains(g.tag);
	}

	private float m_Timer;

	public bool m_IsUnmountable;

	public GameObject m_CurrentMount;

	public bool m_IsMounted;

	public Vector3 m_Scale = new Vector3(1f, 1f, 1f);

	public Vector3 m_Position;

	public Vector3 m_Rotation;

	public float m_MinDistance = 1f;

	public List<string> m_AvailableTags = new List<string>();

	public List<GameObject> m_Targets = new List<GameObject>();
}
