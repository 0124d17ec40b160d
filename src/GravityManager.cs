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
		this.m_FallingObjects.Add(go.gameObject);
		List<RaycastHit2D> list = new List<RaycastHit2D>();
		list.Add(Physics2D.Raycast((Vector2)(go.m_Bottom.GetLeftSidePoint() + offset), -Vector2.up, 100f, go.m_Mask));
		list.Add(Physics2D.Raycast((Vector2)(go.m_Bottom.GetCenterPoint() + offset), -Vector2.up, 100f, go.m_Mask));
		list.Add(Physics2D.Raycast((Vector2)(go.m_Bottom.GetRightSidePoint() + offset), -Vector2.up, 100f, go.m_Mask));
		float num = 0f;
		Vector2 target = Vector2.zero;
		RaycastHit2D hit = default(RaycastHit2D);
		this.CalcDistanceAndTarget(ref num, ref target, ref hit, list);
		if (num > 0.1f)
		{
			this.TweenVertical(go, num, target, hit, useSounds);
			if (offset == default(Vector3))
			{
				this.TweenHorizontal(list, num, go);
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
				go.transform.position = go.GetOrderedPosition(go.transform.position, ZLayer.Idle, go.m_Floor) + new Vector3(0f, 0f, hit.collider.transform.position.z);
			}
			this.HitGround(go, hit, useSounds);
			if (offset == default(Vector3))
			{
				this.TweenHorizontal(list, num, go);
			}
		}
	}

	private void TweenVertical(GravityObject go, float distance, Vector2 target, RaycastHit2D hit, bool useSound)
	{
		go.SetFalling(true);
		float z = hit.collider.transform.position.z;
		TweenPositionY.Begin(go.gameObject, Mathf.Clamp(distance / ((go.m_FallMethod != UITweener.Method.BounceIn) ? 10f : 5f), 0.1f, 2f), go.transform.position.y, target.y - go.m_Bottom.m_Center.y, z, true, go.m_FallMethod, delegate
		{
			this.HitGround(go, hit, useSound);
		}, go.m_Floor);
	}

	private void HitGround(GravityObject go, RaycastHit2D hit, bool useSounds)
	{
		this.m_FallingObjects.Remove(go.gameObject);
		go.SetFalling(false);
		if (hit.transform == null)
		{
			return;
		}
		if (hit.transform.gameObject == App._Instance.m_Camera.m_ElevatorCollider.gameObject)
		{
			go.MoveToElevator();
		}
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

	private void TweenHorizontal(List<RaycastHit2D> hits, float distance, GravityObject go)
	{
		int index;
		float num;
		int index2;
		float num2;
		if (hits[0].distance > hits[2].distance)
		{
			index = 2;
			num = hits[2].distance;
			index2 = 0;
			num2 = hits[0].distance;
		}
		else
		{
			index = 0;
			num = hits[0].distance;
			index2 = 2;
			num2 = hits[2].distance;
		}
		if (Mathf.Abs(num2 - num) < 0.3f)
		{
			return;
		}
		RaycastHit2D raycastHit2D = Physics2D.Raycast(go.m_Bottom.GetPointByIndex(index2) - new Vector3(0f, num, 0f), (index < 1) ? -Vector2.right : Vector2.right, 100f, go.m_Mask);
		TweenPositionX.Begin(go.gameObject, Mathf.Clamp(distance / 10f, 0.1f, 2f), go.transform.position.x, go.transform.position.x - ((index < 1) ? raycastHit2D.distance : (-raycastHit2D.distance)), true, UITweener.Method.EaseIn, null);
	}

	private void CalcDistanceAndTarget(ref float dist, ref Vector2 targ, ref RaycastHit2D hit, List<RaycastHit2D> hits)
	{
		int num = 0;
		float num2 = 3.40282347E+38f;
		for (int i = 0; i < hits.Count; i++)
		{
			if (hits[i].collider != null && hits[i].distance <= num2)
			{
				num2 = hits[i].distance;
				num = i;
			}
		}
		hit = hits[num];
		dist = hit.distance;
		targ = hit.point;
	}

	private bool IsAlreadyFalling(GravityObject go)
	{
		return this.m_FallingObjects.Contains(go.gameObject);
	}
}
