using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for the rest of J17 (sweets box, gift bag, holders, plate, stacking) and J16's potato bag.
	/// Built after the scene's tweens are stopped. Things stand on a floor's ground or on a shelf (a ground-layer board) where the
	/// floors had room: floor 0's upper left (a road for the toy truck), floor 1's left corner, its gap left of the belt and a shelf
	/// over its middle, and floor 3's gap between the bell and the photo camera.</summary>
	public static class ContainerProps
	{
		public static void Place()
		{
			Transform f0 = Scenes.Floors[0].transform, f1 = Scenes.Floors[1].transform, f3 = Scenes.Floors[3].transform;
			Truck(f0, new Vector3(-12f, 4.5f, 0f));
			ThingProps.Item("Marble", f0, new Vector3(-9.5f, 4.5f, 0f), 0.3f, 0.3f, typeof(GravityObject));
			OilPan(f1, new Vector3(-14f, 1f, 0f));
			ThingProps.Item("PotatoBag", f1, new Vector3(-12.6f, 1f, 0f), 0.5f, 0.6f, typeof(PotatoBag));
			Plate(f1, new Vector3(3f, 1f, 0f));
			Sized(ThingProps.Item("Cookie", f1, new Vector3(3.9f, 1f, 0f), 0.3f, 0.2f, typeof(GravityObject)), 0.3f);
			Shelf(f1, new Vector3(-3f, 5f, 0f), 11.5f);
			Sized(ThingProps.Item("Cake", f1, new Vector3(-2.3f, 5f, 0f), 0.8f, 0.5f, typeof(GravityObject)), 0.8f);
			GiftBag(f1, new Vector3(-0.8f, 5f, 0f));
			Teddy(f1, new Vector3(0.4f, 5f, 0f));
			Tray(f1, new Vector3(2f, 5f, 0f));
			ThingProps.Item("Donut", f1, new Vector3(3.4f, 5f, 0f), 0.3f, 0.2f, typeof(GravityObject));
			Cup(f1, "Cup1", new Vector3(4.5f, 5f, 0f));
			Cup(f1, "Cup2", new Vector3(5.3f, 5f, 0f));
			Napkins(f1, new Vector3(6.8f, 5f, 0f));
			SweetsBox(f3, new Vector3(0.3f, 1f, 0f));
		}

		/// <summary>A board on the ground layer whose top is at pos, starting at pos.x.</summary>
		public static GameObject Shelf(Transform parent, Vector3 pos, float width)
		{
			GameObject s = Go("Shelf", parent, pos);
			s.layer = 8;
			ThingProps.Box(s, width, 0.2f, false).offset = new Vector2(width / 2f, -0.1f);
			return s;
		}

		/// <summary>Gives a thing a picture of the given width (the plate measures its sprite).</summary>
		static GameObject Sized(GameObject g, float width)
		{
			g.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(Mathf.RoundToInt(width * 100f), 20), new Rect(0f, 0f, width * 100f, 20f), new Vector2(0.5f, 0f));
			return g;
		}

		/// <summary>Sweets box: a tap drops one sweet (a copy of its hidden SweetsReference) out of it; the next waits until that sweet is picked.</summary>
		public static SweetsBox SweetsBox(Transform parent, Vector3 pos)
		{
			GameObject b = Go("SweetsBox", parent, pos);
			ThingProps.Box(b, 0.8f, 1f);
			// The template's slide stays on, as saved: it plays when a copy is shown.
			GameObject sweet = ThingProps.Item("SweetsReference", b.transform, new Vector3(0f, 0.6f, 0f), 0.3f, 0.2f, false, typeof(GravityObject), typeof(Animation), typeof(TweenLocalPosition));
			TweenLocalPosition slide = sweet.GetComponent<TweenLocalPosition>();
			slide.from = new Vector3(0f, 0.6f, 0f);
			slide.to = new Vector3(0.8f, 0f, 0f);
			slide.duration = 0.5f;
			sweet.GetComponent<GravityObject>().EnableOrder(false);
			SweetsBox box = b.AddComponent<SweetsBox>();
			box.m_CanOrder = false;
			return box;
		}

		/// <summary>Gift bag: a thing with an InBagPosition released in it goes in (the bag looks full); picked again, it comes out.</summary>
		public static GiftBag GiftBag(Transform parent, Vector3 pos)
		{
			GameObject g = ThingProps.Item("GiftBag", parent, pos, 0.8f, 0.8f, false, typeof(GiftBag));
			Go("MovePosition", g.transform, new Vector3(0f, 0.5f, 0f));
			Go("Background", g.transform, new Vector3(0f, 0.4f, 0.1f), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Blank;
			GiftBag bag = g.GetComponent<GiftBag>();
			bag.m_FullSprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0f));
			bag.m_FullSpriteBackground = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0f));
			g.SetActive(true);
			return bag;
		}

		/// <summary>A toy that fits in the gift bag, sitting tilted in it.</summary>
		public static GameObject Teddy(Transform parent, Vector3 pos)
		{
			GameObject t = ThingProps.Item("Teddy", parent, pos, 0.4f, 0.4f, typeof(GravityObject), typeof(InBagPosition));
			t.GetComponent<InBagPosition>().m_Position = new Vector3(0f, 0.3f, -0.1f);
			t.GetComponent<InBagPosition>().m_Rotation = new Vector3(0f, 0f, 15f);
			return t;
		}

		/// <summary>A tray (GravityObject) whose Holder (HoldingObject) keeps things released on it, so they ride along when the tray is carried.</summary>
		public static HoldingObject Tray(Transform parent, Vector3 pos)
		{
			GameObject t = ThingProps.Item("Tray", parent, pos, 1.2f, 0.2f, typeof(GravityObject));
			GameObject h = Go("Holder", t.transform, new Vector3(0f, 0.2f, 0f), typeof(RandomGroundPosition));
			ThingProps.Box(h, 1.2f, 0.5f);
			h.GetComponent<RandomGroundPosition>().m_Width = 1f;
			HoldingObject holder = h.AddComponent<HoldingObject>();
			holder.m_Width = 1f;
			return holder;
		}

		/// <summary>A toy truck (MoveCar) on a road; its Bed (HoldingCarObject) keeps things released on it while the truck drives.</summary>
		public static HoldingCarObject Truck(Transform parent, Vector3 pos)
		{
			Shelf(parent, pos + new Vector3(-1f, 0f, 0f), 10f);
			MoveCar car = ThingProps.Car(parent, pos);
			GameObject bed = Go("Bed", car.transform, new Vector3(0f, 0.8f, 0f));
			ThingProps.Box(bed, 1.2f, 0.4f);
			HoldingCarObject h = bed.AddComponent<HoldingCarObject>();
			h.m_Width = 1f;
			return h;
		}

		/// <summary>A plate (Plate) that carries small things put on it.</summary>
		public static Plate Plate(Transform parent, Vector3 pos)
		{
			return Sized(ThingProps.Item("Plate", parent, pos, 0.8f, 0.4f, typeof(Plate)), 0.8f).GetComponent<Plate>();
		}

		/// <summary>A cup that stacks on another cup (PlaceSameObjetOnAnother: same name but digits) at its SnapPoint.</summary>
		public static PlaceSameObjetOnAnother Cup(Transform parent, string name, Vector3 pos)
		{
			GameObject c = ThingProps.Item(name, parent, pos, 0.4f, 0.4f, false, typeof(PlaceSameObjetOnAnother));
			Go("SnapPoint", c.transform, new Vector3(0f, 0.35f, 0f));
			c.SetActive(true);
			return c.GetComponent<PlaceSameObjetOnAnother>();
		}

		/// <summary>A napkin pile (ObjectInstanceLimiter) whose top napkin (ExpandedInstance) unfolds when taken and leaves a folded copy.</summary>
		public static ObjectInstanceLimiter Napkins(Transform parent, Vector3 pos)
		{
			ObjectInstanceLimiter pile = Go("Napkins", parent, pos, typeof(ObjectInstanceLimiter)).GetComponent<ObjectInstanceLimiter>();
			pile.m_MaxCount = 3;
			GameObject n = ThingProps.Item("Napkin", pile.transform, Vector3.zero, 0.4f, 0.2f, false, typeof(ExpandedInstance), typeof(GravityObject));
			Go("Unfolded", n.transform, new Vector3(0f, 0.1f, 0f), typeof(SpriteRenderer)).Inactive().GetComponent<SpriteRenderer>().sprite = Blank;
			n.GetComponent<GravityObject>().m_UseGravity = false;
			n.GetComponent<GravityObject>().EnableOrder(false);
			n.SetActive(true);
			return pile;
		}

		/// <summary>A pan of oil on the ground layer (tagged Oil): a potato bag landing in it splashes.</summary>
		public static GameObject OilPan(Transform parent, Vector3 pos)
		{
			GameObject p = Go("OilPan", parent, pos);
			p.tag = "Oil";
			p.layer = 8;
			ThingProps.Box(p, 0.8f, 0.3f, false);
			return p;
		}
	}
}
