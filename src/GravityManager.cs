/*
 * Drops GravityObjects onto whatever lies below them. Three downward rays from the object's bottom
 * find the closest ground, a vertical tween moves the object down to it, and, when the rays
 * disagree, a horizontal tween slides it sideways. m_FallingObjects holds each object from the
 * start of a drop until HitGround runs, so repeated requests for the same object are ignored.
 * HitGround then handles elevator parenting, character repositioning, the drop sound and
 * per-component landing callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GravityManager : MainComponent
{
	public List<GameObject> m_FallingObjects = new List<GameObject>();

	public void ApplyGravity(GravityObject go, bool useSounds = true, Vector3 offset = default(Vector3))
	{
		if (this.IsAlreadyFalling(go))
		{
			return;
		}
		// Stays in the list until HitGround removes it, either right away or at the end of the
		// fall tween.
		this.m_FallingObjects.Add(go.gameObject);
		List<RaycastHit2D> hits = new List<RaycastHit2D>();
		hits.Add(Physics2D.Raycast(go.m_Bottom.GetLeftSidePoint() + offset, -Vector2.up, 100f, go.m_Mask));
		hits.Add(Physics2D.Raycast(go.m_Bottom.GetCenterPoint() + offset, -Vector2.up, 100f, go.m_Mask));
		hits.Add(Physics2D.Raycast(go.m_Bottom.GetRightSidePoint() + offset, -Vector2.up, 100f, go.m_Mask));
		float distance = 0f;
		Vector2 target = Vector2.zero;
		RaycastHit2D hit = default(RaycastHit2D);
		this.CalcDistanceAndTarget(ref distance, ref target, ref hit, hits);
		// When no ray hits anything, the chosen hit is an empty one with distance 0, so control
		// lands in the else branch with no collider.
		if (distance > 0.1f)
		{
			this.TweenVertical(go, distance, target, hit, useSounds);
			// A non-default offset marks a probe from a shifted position, so the sideways slide is
			// skipped.
			if (offset == default(Vector3))
			{
				this.TweenHorizontal(hits, distance, go);
			}
		}
		else
		{
			if (hit.collider == null)
			{
				go.transform.position = go.GetOrderedPosition(go.transform.position, ZLayer.Idle, go.m_Floor);
			}
			else
			{
				// Adds the ground collider's z to the ordered position, so the object layers
				// relative to what it stands on.
				go.transform.position = go.GetOrderedPosition(go.transform.position, ZLayer.Idle, go.m_Floor) + new Vector3(0f, 0f, hit.collider.transform.position.z);
			}
			this.HitGround(go, hit, useSounds);
			if (offset == default(Vector3))
			{
				this.TweenHorizontal(hits, distance, go);
			}
		}
	}

	private void TweenVertical(GravityObject go, float distance, Vector2 target, RaycastHit2D hit, bool useSound)
	{
		go.SetFalling(true);
		float z = hit.collider.transform.position.z;
		// Duration is the distance divided by 10 (5 for BounceIn), clamped to between 0.1 and 2 s:
		// a 3-unit drop takes 0.3 s, or 0.6 s with BounceIn; a 0.5-unit drop clamps to 0.1 s.
		TweenPositionY.Begin(go.gameObject, Mathf.Clamp(distance / ((go.m_FallMethod != UITweener.Method.BounceIn) ? 10f : 5f), 0.1f, 2f), go.transform.position.y, target.y - go.m_Bottom.m_Center.y, z, true, go.m_FallMethod, delegate
		{
			this.HitGround(go, hit, useSound);
		}, go.m_Floor);
	}

	private void HitGround(GravityObject go, RaycastHit2D hit, bool useSounds)
	{
		this.m_FallingObjects.Remove(go.gameObject);
		go.SetFalling(false);
		// A hit with no ground returns before the sound and callbacks, but only after the falling
		// state is cleared.
		if (hit.transform == null)
		{
			return;
		}
		if (hit.transform.gameObject == App._Instance.m_Camera.m_ElevatorCollider.gameObject)
		{
			go.MoveToElevator();
		}
		// Every GravityObject on the same GameObject gets its m_HitGroundDelegate run, not only
		// the one that fell.
		GravityObject[] components = go.GetComponents<GravityObject>();
		if (go.GetComponent<Character>() != null)
		{
			App._Instance.m_Reposition.RepositionCharacters();
		}
		if (useSounds)
		{
			go.DropSound();
		}
		for (int i = 0; i < components.Length; i++)
		{
			if (components[i].m_HitGroundDelegate != null)
			{
				components[i].m_HitGroundDelegate();
			}
		}
	}

	/// <summary>
	/// Compares the left (index 0) and right (index 2) rays and slides the object toward the side
	/// with the nearer ground.
	/// </summary>
	private void TweenHorizontal(List<RaycastHit2D> hits, float distance, GravityObject go)
	{
		int nearIndex;
		float nearDistance;
		int farIndex;
		float farDistance;
		if (hits[0].distance > hits[2].distance)
		{
			nearIndex = 2;
			nearDistance = hits[2].distance;
			farIndex = 0;
			farDistance = hits[0].distance;
		}
		else
		{
			nearIndex = 0;
			nearDistance = hits[0].distance;
			farIndex = 2;
			farDistance = hits[2].distance;
		}
		// A difference under 0.3 counts as level ground, so nothing slides.
		if (Mathf.Abs(farDistance - nearDistance) < 0.3f)
		{
			return;
		}
		// Example: with left 0.2 and right 1.0, the ray starts at the right bottom point lowered
		// by 0.2 and is cast left, and the object moves left by that hit's distance.
		RaycastHit2D sideHit = Physics2D.Raycast(go.m_Bottom.GetPointByIndex(farIndex) - new Vector3(0f, nearDistance, 0f), (nearIndex < 1) ? -Vector2.right : Vector2.right, 100f, go.m_Mask);
		TweenPositionX.Begin(go.gameObject, Mathf.Clamp(distance / 10f, 0.1f, 2f), go.transform.position.x, go.transform.position.x - ((nearIndex < 1) ? sideHit.distance : (-sideHit.distance)), true, UITweener.Method.EaseIn, null);
	}

	private void CalcDistanceAndTarget(ref float dist, ref Vector2 targ, ref RaycastHit2D hit, List<RaycastHit2D> hits)
	{
		int nearestIndex = 0;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < hits.Count; i++)
		{
			// The <= means ties go to the later ray, so the centre beats the left and the right
			// beats both.
			if (hits[i].collider != null && hits[i].distance <= nearestDistance)
			{
				nearestDistance = hits[i].distance;
				nearestIndex = i;
			}
		}
		hit = hits[nearestIndex];
		dist = hit.distance;
		targ = hit.point;
	}

	private bool IsAlreadyFalling(GravityObject go)
	{
		return this.m_FallingObjects.Contains(go.gameObject);
	}
}
