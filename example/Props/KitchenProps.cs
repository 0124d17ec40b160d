using System.Collections.Generic;
using UnityEngine;
using static Example.UiBuilder;
using static Example.ThingProps;

namespace Example
{
	/// <summary>The Game scene's objects for the rest of J16 (ice cream, pizza, stove, drinks machines, fryer, rice and ketchup).
	/// Built after the scene's tweens are stopped: the shown props stop their own; hidden templates keep theirs.</summary>
	public static class KitchenProps
	{
		/// <summary>Layer of the cones a sprinkler's ray looks for.</summary>
		public const int ConeLayer = 14;

		public static void Place()
		{
			Transform f0 = Scenes.Floors[0].transform;
			// Floor 0, between the juice machine and the fruit box: ice cream, pizza and the stove.
			IceCreamStand(f0, new Vector3(-6f, 1f, 0f));
			Pizza(f0, new Vector3(-2.4f, 1f, 0f));
			Stove(f0, new Vector3(2.2f, 1f, 0f));
			// Right of the fruit box, between the gift machine and the bin, and right of the bin.
			DrinksMachine(f0, new Vector3(5.2f, 1f, 0f));
			SodaMachine(f0, new Vector3(9f, 1f, 0f));
			FoodExchanger(f0, new Vector3(13.6f, 1f, 0f));
			// Left of the coffee machine.
			Rice(f0, new Vector3(-14.2f, 1f, 0f));
		}

		static GameObject Pic(string name, Transform parent, Vector3 pos, bool shown = true)
		{
			GameObject go = Go(name, parent, pos, typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			go.SetActive(shown);
			return go;
		}

		static GameObject Still(GameObject g)
		{
			g.GetComponent<GravityObject>().m_UseGravity = false;
			g.GetComponent<GravityObject>().EnableOrder(false);
			g.SetActive(true);
			return g;
		}

		// ---- ice cream ------------------------------------------------------------------------------------

		/// <summary>A pot (IceCreamPot, pink), a scoop (IceCreamPicker), a cone on its stand (IceCream, IceCreamInstanceCreator under an
		/// ObjectInstanceLimiter) and a sprinkler (Sift), left to right.</summary>
		public static GameObject IceCreamStand(Transform parent, Vector3 pos)
		{
			GameObject stand = Go("IceCreamStand", parent, pos);
			GameObject pot = Go("IceCreamPot", stand.transform, typeof(IceCreamPot), typeof(ObjectColor));
			Box(pot, 0.6f, 0.5f);
			pot.GetComponent<ObjectColor>().m_Color = new Color(1f, 0.6f, 0.8f);

			GameObject scoop = Item("Scoop", stand.transform, new Vector3(0.8f, 0f, 0f), 0.3f, 0.5f, false, typeof(IceCreamPicker));
			Pic("IceCream", Go("Anim", scoop.transform, typeof(Animator)).transform, new Vector3(0f, 0.5f, 0f));
			scoop.SetActive(true);

			GameObject cones = Go("Cones", stand.transform, new Vector3(1.6f, 0f, 0f), typeof(ObjectInstanceLimiter));
			GameObject cone = Item("Cone", cones.transform, Vector3.zero, 0.4f, 0.8f, false, typeof(IceCreamInstanceCreator), typeof(GravityObject), typeof(IceCream));
			cone.layer = ConeLayer;
			Box(cone, 0.4f, 0.8f);
			for (int i = 1; i <= 7; i++)
			{
				GameObject layer = Pic(i.ToString(), cone.transform, new Vector3(0f, 0.7f + 0.12f * i, 0f), false);
				for (int s = 0; s < 2; s++) Pic("Sprinkle", layer.transform, new Vector3(0.1f * s, 0f, -0.01f), false);
				if (i == 7) layer.AddComponent<Animation>();
			}
			IceCream ice = cone.GetComponent<IceCream>();
			ice.m_FallenObject = Pic("FallenIceCream", cone.transform, Vector3.zero, false);
			ice.m_Colors = new[] { Color.red, Color.yellow };
			Still(cone);

			GameObject sift = Item("Sprinkler", stand.transform, new Vector3(2.4f, 0f, 0f), 0.3f, 0.5f, false, typeof(Sift));
			Go("Particle", sift.transform, typeof(ParticleSystem));
			sift.GetComponent<Sift>().m_MaskWater = 1 << ConeLayer;
			sift.GetComponent<Sift>().m_Color = Color.blue;
			sift.SetActive(true);
			StopTweens(stand);
			return stand;
		}

		// ---- pizza ----------------------------------------------------------------------------------------

		/// <summary>A dough box (a Dough that leaves a copy when taken), a rolling pin and a salami slice (PizzaPart).</summary>
		public static GameObject Pizza(Transform parent, Vector3 pos)
		{
			GameObject box = Go("DoughBox", parent, pos, typeof(ObjectInstanceLimiter));
			GameObject dough = Item("Dough", box.transform, Vector3.zero, 1f, 0.8f, false, typeof(ObjectInstanceCreator), typeof(GravityObject), typeof(Snapper), typeof(CanEatFood), typeof(TweenSpriteColor), typeof(Dough));
			dough.tag = "Pizza";
			dough.GetComponent<CanEatFood>().m_Eatable = false;
			Pic("Pizza", dough.transform, Vector3.zero, false);
			Go("Particle_Puff", dough.transform, typeof(ParticleSystem)).SetActive(false);
			Still(dough);

			GameObject pin = Item("RollingPin", parent, pos + new Vector3(2.4f, 0f, 0f), 0.8f, 0.2f, false, typeof(RollingPin));
			Go("Particle", pin.transform, typeof(ParticleSystem));
			pin.SetActive(true);

			GameObject salami = Item("Salami", parent, pos + new Vector3(3f, 0f, 0f), 0.3f, 0.1f, typeof(PizzaPart), typeof(GravityObject));
			salami.GetComponent<PizzaPart>().m_MinDistance = 1.6f;
			StopTweens(box);
			return box;
		}

		// ---- the stove ------------------------------------------------------------------------------------

		/// <summary>A stove: flames (FlameResizer) that logs tapped on them feed, a grill (HamburgerOven) with a burger beside it and
		/// a pizza oven (PicaBake on a SnapperHolder for "Pizza") that bakes while the flames are high.</summary>
		public static GameObject Stove(Transform parent, Vector3 pos)
		{
			GameObject stove = Go("Stove", parent, pos);
			GameObject flames = Go("Flames", stove.transform, typeof(Rigidbody2D), typeof(FlameResizer));
			flames.GetComponent<Rigidbody2D>().isKinematic = true;
			Box(flames, 1.6f, 0.8f);
			for (int i = 0; i < 2; i++)
			{
				TweenScale flame = Go("Flame", flames.transform, new Vector3(-0.4f + 0.8f * i, 0f, 0f), typeof(TweenScale)).GetComponent<TweenScale>();
				flame.from = Vector3.one * 0.8f;
				flame.to = Vector3.one;
			}
			Item("Log", stove.transform, new Vector3(1.1f, 0f, 0f), 0.4f, 0.15f, typeof(GravityObject)).tag = "Log";

			GameObject grill = Go("Grill", stove.transform, new Vector3(-0.4f, 0.5f, 0f), typeof(Rigidbody2D), typeof(AudioSource), typeof(HamburgerOven));
			grill.GetComponent<Rigidbody2D>().isKinematic = true;
			Box(grill, 0.7f, 1f);
			HamburgerOven oven = grill.GetComponent<HamburgerOven>();
			oven.m_Particle = Go("Particle", grill.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			oven.m_Audio = grill.GetComponent<AudioSource>();
			oven.m_Audio.enabled = false;
			ParticleSystem.EmissionModule smoke = oven.m_Particle.emission;
			smoke.enabled = false;
			Item("Burger", stove.transform, new Vector3(-0.4f, 1.6f, 0f), 0.4f, 0.2f, typeof(GravityObject), typeof(CanEatFood)).tag = "Food";
			Still(stove.transform.Find("Burger").gameObject);

			GameObject baker = Go("PizzaOven", stove.transform, new Vector3(0.45f, 0.5f, 0f), typeof(Rigidbody2D), typeof(AudioSource), typeof(SnapperHolder), typeof(PicaBake));
			Box(baker, 0.8f, 0.5f);
			SnapperHolder holder = baker.GetComponent<SnapperHolder>();
			holder.m_SnapTags.Add("Pizza");
			holder.m_CanOrder = false;
			holder.m_PFloor = Scenes.Floors.IndexOf(parent.gameObject); // where it lets the baked pizza go
			PicaBake bake = baker.GetComponent<PicaBake>();
			bake.m_Flames = flames.GetComponent<FlameResizer>();
			bake.m_Snapper = holder;
			bake.m_Particle = Go("Particle", baker.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			StopTweens(stove);
			return stove;
		}

		// ---- drinks machine -------------------------------------------------------------------------------

		/// <summary>A drinks machine: a tap on its row of three cans (DrinkBoxGroup) drops the front one.</summary>
		public static GameObject DrinksMachine(Transform parent, Vector3 pos)
		{
			GameObject m = Go("DrinksMashine", parent, pos, typeof(Animator));
			Go("DropTarget", m.transform, new Vector3(0f, 0.1f, 0f));
			Go("Particle1", m.transform).SetActive(false);
			Go("Particle2", m.transform).SetActive(false);
			GameObject row = Go("Drinks", m.transform, new Vector3(0f, 1.2f, 0f));
			Box(row, 1f, 0.6f).offset = new Vector2(0f, 0.2f);
			GameObject reference = Item("DrinkReference", row.transform, new Vector3(0.4f, 0f, 0f), 0.25f, 0.4f, false, typeof(GravityObject));
			reference.GetComponent<GravityObject>().m_UseGravity = false;
			DrinkBoxGroup group = row.AddComponent<DrinkBoxGroup>();
			for (int i = 0; i < 3; i++)
			{
				GameObject can = Still(Item("Can", row.transform, new Vector3(-0.4f + 0.4f * i, 0f, 0f), 0.25f, 0.4f, false, typeof(GravityObject)));
				can.GetComponent<BoxCollider2D>().enabled = false;
				group.m_Drinks.Add(can);
			}
			group.m_CanOrder = false;
			StopTweens(m);
			return m;
		}

		/// <summary>A soda tap whose holder (DrinksMashineSnapperHolder) fills a cup snapped under it, and whose button (DrinksMashineButton) runs the spout.</summary>
		public static GameObject SodaMachine(Transform parent, Vector3 pos)
		{
			GameObject tap = Go("SodaMashine", parent, pos);
			GameObject spout = Go("Spout", tap.transform, typeof(Rigidbody2D), typeof(DrinksMashineSnapperHolder));
			Box(spout, 0.6f, 0.8f);
			ParticleSystem flow = Go("Particle", spout.transform, new Vector3(0f, 1f, 0f), typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			flow.startColor = new Color(0.6f, 0.3f, 0.1f);
			DrinksMashineSnapperHolder holder = spout.GetComponent<DrinksMashineSnapperHolder>();
			holder.m_SnapName = "Cup";
			holder.m_Particle = flow;
			holder.m_FillSound = SoundType.WaterPour;
			holder.m_CanOrder = false;
			holder.m_PFloor = Scenes.Floors.IndexOf(parent.gameObject); // where it lets the filled cup go
			GameObject b = Go("Button", tap.transform, new Vector3(0.5f, 1.5f, 0f), typeof(DrinksMashineButton));
			Box(b, 0.3f, 0.3f);
			b.GetComponent<DrinksMashineButton>().m_Particle = flow;
			b.GetComponent<DrinksMashineButton>().m_SoundRun = SoundType.WaterPour;
			b.GetComponent<DrinksMashineButton>().m_CanOrder = false;
			Glass("Cup", parent, pos + new Vector3(0.9f, 0f, 0f), true, typeof(Snapper));
			StopTweens(tap);
			return tap;
		}

		// ---- food exchanger -------------------------------------------------------------------------------

		/// <summary>A fryer (FoodExchanger): a potato (tagged FoodExchangable, its sprite the input) released in it comes out as fries
		/// (its ChangableObject's output, a template outside the floors), landing right of it.</summary>
		public static FoodExchanger FoodExchanger(Transform parent, Vector3 pos)
		{
			GameObject m = Go("FoodExchanger", parent, pos, typeof(Animation), typeof(Rigidbody2D));
			m.GetComponent<Rigidbody2D>().isKinematic = true;
			Box(m, 1f, 1.2f);
			Go("DestroyPosition", m.transform, new Vector3(0f, 1f, 0f));
			Go("CreatePosition", m.transform, new Vector3(0.3f, 0.4f, 0f));
			Go("Particle", m.transform, typeof(ParticleSystem));
			Go("Particle_flow", m.transform, new Vector3(0f, 1.2f, 0f), typeof(ParticleSystem));
			FoodExchanger x = m.AddComponent<FoodExchanger>();
			x.m_Sound = SoundType.JuiceMashine;
			x.m_CanOrder = false;
			GameObject potato = Item("Potato", parent, pos + new Vector3(-1.2f, 0f, 0f), 0.4f, 0.3f, typeof(GravityObject));
			potato.tag = "FoodExchangable";
			GameObject outputs = Go("FryerOutputs", null).Inactive();
			GameObject fries = Item("Fries", outputs.transform, pos + new Vector3(1f, 0f, 0f) + parent.position, 0.3f, 0.4f, typeof(GravityObject));
			x.m_Changables = new[] { new ChangableObject { m_Input = Blank, m_Outputs = new List<GameObject> { fries } } };
			return x;
		}

		// ---- rice, tomato, potato bag ---------------------------------------------------------------------

		/// <summary>A rice plate (Rice) showing the topping a dropped piece names, a shrimp and a ketchup bottle (Tomato).</summary>
		public static Rice Rice(Transform parent, Vector3 pos)
		{
			GameObject r = Go("Rice", parent, pos, typeof(Rigidbody2D), typeof(Rice));
			r.GetComponent<Rigidbody2D>().isKinematic = true;
			Box(r, 0.8f, 1.2f);
			foreach (string t in new[] { "Cheese", "Shrims", "Brocol" }) Pic(t, r.transform, new Vector3(0f, 0.2f, -0.01f), false);
			Item("Shrimp", parent, pos + new Vector3(0.7f, 0f, 0f), 0.3f, 0.2f, typeof(GravityObject));
			GameObject ketchup = Item("Ketchup", parent, pos + new Vector3(1.2f, 0f, 0f), 0.3f, 0.6f, false, typeof(Tomato));
			Go("Particle", ketchup.transform, new Vector3(0f, 0.6f, 0f), typeof(ParticleSystem));
			ketchup.SetActive(true);
			return r.GetComponent<Rice>();
		}
	}
}
