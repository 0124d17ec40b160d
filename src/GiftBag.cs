/*
 * A bag that collects gift-eligible objects dropped onto it while the bag itself is not draggable.
 * Releasing such an object inside the trigger disables its gravity and interaction and tweens it
 * above MovePosition. The bag then increments m_Counter, swaps to the full sprites and parents the
 * object to itself at its InBagPosition pose. Pressing a packed object returns it to the floor
 * with gravity and its earlier rotation, decrementing m_Counter and restoring the empty sprites at
 * zero.
 */
using UnityEngine;
public class GiftBag : GravityObject
{
	/// <summary>
	/// Number of objects currently packed; MakeBagFull plays the pick sound only when it is 1 or
	/// less.
	/// </summary>
	public int m_Counter;
	private Sprite m_EmptySpriteBackground;
	private Sprite m_EmptySprite;
	public Sprite m_FullSpriteBackground;
	public Sprite m_FullSprite;
	private Transform m_InMashinePosition;
	protected override void Start()
	{
		base.Start();
		m_InMashinePosition = transform.Find("MovePosition");
		// The empty sprites are read at Start so that MakeBagEmpty can restore them.
		m_EmptySpriteBackground = transform.Find("Background").GetComponent<SpriteRenderer>().sprite;
		m_EmptySprite = GetComponent<SpriteRenderer>().sprite;
	}
	private void OnTriggerEnter2D(Collider2D c)
	{
		if (m_IsDraggable)
		{
			return;
		}
		GravityObject go = c.GetComponent<GravityObject>();
		if (go == null)
		{
			return;
		}
		if (!go.m_CanMakeGift)
		{
			return;
		}
		// Objects without an InBagPosition have no packed pose and are ignored.
		if (!go.GetComponent<InBagPosition>())
		{
			return;
		}
		go.AddEvent(ActionType.Up, gameObject, () =>
		{
			go.EnableInteraction(false);
			go.EnableGravity(false);
			PrepearToMoveToMashine(go.gameObject);
		}, 0.8f);
	}
	private void OnTriggerExit2D(Collider2D c)
	{
		if (m_IsDraggable)
		{
			return;
		}
		GravityObject go = c.GetComponent<GravityObject>();
		if (go == null)
		{
			return;
		}
		if (!go.m_CanMakeGift)
		{
			return;
		}
		go.RemoveEvent(ActionType.Up, gameObject);
	}
	private void MoveToMashine(GameObject g)
	{
		g.transform.SetParent(transform);
		g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, m_InMashinePosition.position.z);
		// Rotation before the pack tween, restored when the object is pulled back out.
		UnityEngine.Vector3 normalRotation = g.transform.localEulerAngles;
		InBagPosition bagPos = g.GetComponent<InBagPosition>();
		TweenLocalPosition.Begin(g, 0.4f, bagPos.m_Position, () =>
		{
			g.GetComponent<InteractableObject>().EnableInteraction(true);
		});
		TweenRotation.Begin(g, 0.4f, bagPos.m_Rotation);
		if (g.GetComponent<ClothesSnapper>())
		{
			g.GetComponent<ClothesSnapper>().EnablePackedObject(true);
		}
		g.GetComponent<InteractableObject>().AddEvent(ActionType.Down, gameObject, () =>
		{
			if (GetComponent<TweenLocalPosition>())
			{
				Destroy(GetComponent<TweenLocalPosition>());
			}
			if (GetComponent<TweenRotation>())
			{
				Destroy(GetComponent<TweenRotation>());
			}
			g.transform.localEulerAngles = normalRotation;
			g.GetComponent<GravityObject>().EnableGravity(true);
			// Reparented to the floor object for this bag's m_Floor.
			g.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
			m_Counter--;
			if (m_Counter == 0)
			{
				MakeBagEmpty();
			}
			g.GetComponent<InteractableObject>().RemoveEvent(ActionType.Down, gameObject);
		}, 1.0f);
	}
	private void PrepearToMoveToMashine(GameObject g)
	{
		UITweener.OnFinished tweenEnd = () =>
		{
			m_Counter++;
			MakeBagFull();
			MoveToMashine(g);
		};
		// Target y is 0.8 above MovePosition minus the object's bottom centre offset, e.g.
		// MovePosition y 2 and m_Center.y 0.3 give 2.5; z is kept.
		TweenPosition.Begin(g, 0.4f, new Vector3(m_InMashinePosition.position.x, m_InMashinePosition.position.y + 0.8f - g.GetComponent<ObjectBottom>().m_Center.y, g.transform.position.z), g.transform.position, tweenEnd);
	}
	private void MakeBagFull()
	{
		// The counter is incremented before this call, so the sound plays only for the first item.
		if (m_Counter <= 1)
		{
			App._Instance.m_Sounds.PlayOneShot(SoundType.ClothesPick);
		}
		GetComponent<SpriteRenderer>().sprite = m_FullSprite;
		transform.Find("Background").GetComponent<SpriteRenderer>().sprite = m_FullSpriteBackground;
	}
	private void MakeBagEmpty()
	{
		App._Instance.m_Sounds.PlayOneShot(SoundType.DropClothes);
		GetComponent<SpriteRenderer>().sprite = m_EmptySprite;
		transform.Find("Background").GetComponent<SpriteRenderer>().sprite = m_EmptySpriteBackground;
	}
}
