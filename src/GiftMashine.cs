/*
 * Turns a released GravityObject into a gift box. Dropping an allowed object inside the trigger
 * lifts it above the machine, pulls it in while shrinking it, and then hides it inside a fresh
 * copy of the "GiftBox" template that slides out along an offset. Control passes through tween
 * callbacks in a fixed order: PrepearToMoveToMashine, then MoveToMashine, then CreateGift.
 * m_Counter persists across gifts and picks the exit offset for each box, while the conveyor track
 * animates for a fixed time after each gift.
 */
using System;
using System.Linq;
using UnityEngine;

public class GiftMashine : InteractableObject
{
	private MaterialOffsetAnimation m_Track;

	private GameObject m_Gift;

	private Transform m_InMashinePosition;

	/// <summary>
	/// Counts gifts made so far; taken modulo m_Offsets.Length to choose each box's exit offset.
	/// </summary>
	private int m_Counter;

	/// <summary>
	/// Must hold at least one entry, because CreateGift computes a modulo by its length and an
	/// empty array would throw.
	/// </summary>
	public Vector3[] m_Offsets;

	private Animator m_Animator;

	protected override void Start()
	{
		base.Start();
		this.m_InMashinePosition = base.transform.Find("MovePosition");
		this.m_Gift = base.transform.Find("GiftBox").gameObject;
		this.m_Track = base.transform.Find("Track").GetComponent<MaterialOffsetAnimation>();
		this.m_Animator = base.GetComponent<Animator>();
	}

	/// <summary>
	/// Arms a one-shot Up handler, so the object enters the machine only if it is released while
	/// still inside the trigger.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D c)
	{
		GravityObject gravityObject = c.GetComponent<GravityObject>();
		if (gravityObject == null)
		{
			return;
		}
		if (!gravityObject.m_CanMakeGift)
		{
			return;
		}
		// The handler removes itself after firing, so one release produces at most one gift.
		gravityObject.AddEvent(ActionType.Up, base.gameObject, delegate
		{
			gravityObject.EnableGravity(false);
			this.PrepearToMoveToMashine(gravityObject.gameObject);
			gravityObject.RemoveEvent(ActionType.Up, base.gameObject);
		}, 2f);
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		GravityObject gravityObject = c.GetComponent<GravityObject>();
		if (gravityObject == null)
		{
			return;
		}
		if (!gravityObject.m_CanMakeGift)
		{
			return;
		}
		// Leaving before release disarms the handler, so a later drop elsewhere does not pull the
		// object back in.
		gravityObject.RemoveEvent(ActionType.Up, base.gameObject);
	}

	private void MoveToMashine(GameObject g)
	{
		// The sound, the "Play" trigger and both tweens all start together; the gift is built only
		// when the 0.8 s shrink finishes.
		App._Instance.m_Sounds.PlayOneShot(SoundType.GiftMashine1, 1f, default(Vector2));
		Vector3 scale = g.transform.localScale;
		this.m_Animator.SetTrigger("Play");
		UITweener.OnFinished onFinished = delegate
		{
			this.CreateGift(g, scale);
			// Clears the callback so later TweenScale runs on this object do not create another
			// gift.
			g.GetComponent<TweenScale>().onFinished = null;
		};
		// The object is moved to the machine's depth first, so the position tween captures a start
		// point at that z.
		g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, this.m_InMashinePosition.position.z);
		TweenScale.Begin(g, 0.8f, Vector3.one * 0.1f, onFinished);
		TweenPosition.Begin(g, 0.4f, this.m_InMashinePosition.position, g.transform.position, null, UITweener.Method.EaseInOut);
	}

	/// <summary>
	/// First stage: a 0.4 s hop to a point 0.8 units above MovePosition, corrected by the object's
	/// ObjectBottom centre, keeping its own z, before MoveToMashine runs.
	/// </summary>
	private void PrepearToMoveToMashine(GameObject g)
	{
		UITweener.OnFinished onFinished = delegate
		{
			this.MoveToMashine(g);
		};
		App._Instance.m_Sounds.PlayOneShot(g.GetComponent<GravityObject>().m_DropSound, 0.2f, default(Vector2));
		TweenPosition.Begin(g, 0.4f, new Vector3(this.m_InMashinePosition.position.x, this.m_InMashinePosition.position.y + 0.8f - g.GetComponent<ObjectBottom>().m_Center.y, g.transform.position.z), g.transform.position, onFinished, UITweener.Method.EaseInOut);
	}

	/// <summary>
	/// Stores the original object, inactive, inside a clone of the hidden template together with
	/// its pre-shrink scale, then starts the box's slide-out tween.
	/// </summary>
	private void CreateGift(GameObject gift, Vector3 scale)
	{
		this.AnimateTrack(true);
		// Instantiate copies the template's TweenLocalPosition values, so adding the offset below
		// shifts only this clone, not the template.
		GameObject giftBox = UnityEngine.Object.Instantiate<GameObject>(this.m_Gift, this.m_Gift.transform.position, Quaternion.identity);
		giftBox.transform.SetParent(base.transform);
		giftBox.SetActive(true);
		gift.transform.SetParent(giftBox.transform);
		gift.transform.localPosition = Vector3.zero;
		gift.SetActive(false);
		giftBox.GetComponent<GiftBox>().m_Scale = scale;
		giftBox.GetComponent<GiftBox>().m_Object = gift;
		TweenLocalPosition tl = giftBox.GetComponent<TweenLocalPosition>();
		// Once the box is picked up, its slide stops and it is reparented to this machine's floor,
		// so it no longer follows the machine.
		giftBox.GetComponent<InteractableObject>().AddEvent(ActionType.Down, base.gameObject, delegate
		{
			tl.enabled = false;
			giftBox.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[this.m_Floor].transform);
			giftBox.GetComponent<InteractableObject>().RemoveEvent(ActionType.Down, base.gameObject);
		}, 1f);
		// Offsets cycle: with 3 offsets, the fifth gift (counter 4) uses index 4 % 3 = 1.
		tl.from += this.m_Offsets[this.m_Counter % this.m_Offsets.Length];
		tl.to += this.m_Offsets[this.m_Counter % this.m_Offsets.Length];
		tl.enabled = true;
		// The track runs for 2.5 s per gift; gifts made close together each schedule their own
		// stop.
		base.Invoke("DisableTrack", 2.5f);
		this.m_Counter++;
	}

	private void DisableTrack()
	{
		this.AnimateTrack(false);
	}

	private void AnimateTrack(bool value)
	{
		this.m_Track.enabled = value;
	}
}
