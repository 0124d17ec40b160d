/*
 * Exercises the kitchen props with simulated touches on the running game. A scene is entered and
 * props are found by path under Game/Floor0 through F0. They are then moved with Hold, Host.Drag
 * and Host.Tap, and their component fields, children, colours, particles, sounds and parents are
 * checked. Hold keeps one finger down through all its phases and can leave it pressed, so a test
 * can carry on the same touch with its own TouchMove and TouchUp calls.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J16-J17: the props of example/Props/KitchenProps.cs, used with touches on the running game.</summary>
	public class KitchenTests
	{
		/// <summary>
		/// Both entered scenes, Floor1 and Floor1a, hold these props under the object Game/Floor0.
		/// </summary>
		static Transform F0(string path) { return Host.Find("Game/Floor0/" + path).transform; }

		/// <summary>A finger pressed at a point, moved to another, held there some frames, and lifted unless told.</summary>
		static void Hold(Vector3 from, Vector3 to, int frames, bool lift = true)
		{
			// Timing: 2 frames after the press, then 20 one-frame moves from 1/20 of the way to
			// the whole way, then the hold. With lift, the finger is released and 2 more frames
			// run.
			Player.TouchDown(0, Host.ToScreen(from));
			Player.Step(2);
			for (int i = 1; i <= 20; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(from, to, i / 20f))); Player.Step(); }
			Player.Step(frames);
			if (lift) { Player.TouchUp(0); Player.Step(2); }
		}

		[Fact]
		public void TheScoopTakesThePotsFlavourStacksItOnTheConeTheSprinklerDecoratesAndATakenConeLeavesAFreshOne()
		{
			using (TestHost.Enter("Floor1"))
			{
				Transform scoop = F0("IceCreamStand/Scoop"), cone = F0("IceCreamStand/Cones/Cone");
				// The height of the second box collider is kept, so the fresh cone can be checked
				// to start at the same height.
				float height = cone.GetComponents<BoxCollider2D>()[1].size.y;
				// The scoop is held over the pot for 100 frames without lifting; the loop below
				// carries the same touch to just above the cone.
				Hold(scoop.position + new Vector3(0f, 0.2f, 0f), F0("IceCreamStand/IceCreamPot").position + new Vector3(0f, 0.3f, 0f), 100, false);
				Assert.True(scoop.GetComponent<IceCreamPicker>().m_Picked);
				for (int i = 1; i <= 20; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(scoop.position + new Vector3(0f, 0.2f, 0f), cone.position + new Vector3(0f, 0.4f, 0f), i / 20f))); Player.Step(); }
				Player.TouchUp(0);
				Player.Step(5);

				IceCream ice = cone.GetComponent<IceCream>();
				Assert.Equal(1, ice.m_Count);
				Assert.True(cone.Find("1").gameObject.activeSelf);
				// The first layer takes the colour (1, 0.6, 0.8), and the scoop is left unpicked
				// for the next take.
				Assert.Equal(new Color(1f, 0.6f, 0.8f), cone.Find("1").GetComponent<SpriteRenderer>().color);
				Assert.False(scoop.GetComponent<IceCreamPicker>().m_Picked);

				Transform sprinkler = F0("IceCreamStand/Sprinkler");
				Hold(sprinkler.position + new Vector3(0f, 0.25f, 0f), cone.position + new Vector3(0f, 0.6f, 0f), 10);
				// Every sprinkle under layer 1 turns on and blue, while layer 2 shows no sprinkle,
				// since only one scoop was added.
				Assert.All(cone.Find("1").Cast<Transform>(), s => Assert.True(s.gameObject.activeSelf && s.GetComponent<SpriteRenderer>().color == Color.blue));
				Assert.False(cone.Find("2/Sprinkle").gameObject.activeSelf);

				Host.Drag(cone.position + new Vector3(0f, 0.7f, 0f), cone.position + new Vector3(1f, 0.7f, 0f));
				Player.RunSeconds(1f);
				// A second after the cone is taken, a new one named stay exists: empty, at the
				// starting height, with its first layer off. The taken cone keeps its scoop and is
				// the only entry in the limiter's list.
				Transform fresh = F0("IceCreamStand/Cones/stay");
				Assert.Equal(0, fresh.GetComponent<IceCream>().m_Count);
				Assert.Equal(height, fresh.GetComponents<BoxCollider2D>()[1].size.y, 3);
				Assert.False(fresh.Find("1").gameObject.activeSelf);
				Assert.True(cone.Find("1").gameObject.activeSelf);
				Assert.Equal(new[] { cone.gameObject }, F0("IceCreamStand/Cones").GetComponent<ObjectInstanceLimiter>().m_FruitList);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void AScoopFlickedOffThePotUnheldTakesNoFlavourFromAfar()
		{
			using (TestHost.Enter("Floor1"))
			{
				Transform scoop = F0("IceCreamStand/Scoop"), pot = F0("IceCreamStand/IceCreamPot");
				// flicked off the pot and let go the next frame, between two physics steps: the scoop leaves the pot unheld
				Player.Step(5);
				Hold(scoop.position + new Vector3(0f, 0.2f, 0f), pot.position + new Vector3(0f, 0.3f, 0f), 0, false);
				Player.TouchMove(0, Host.ToScreen(pot.position + new Vector3(-3f, 1.5f, 0f)));
				Player.Step();
				Player.TouchUp(0);
				// After 62 frames of settling, a 60-frame press on the scoop where it lies must
				// not count as a pick.
				Player.Step(62);
				Hold(scoop.position + new Vector3(0f, 0.2f, 0f), scoop.position + new Vector3(0f, 0.2f, 0f), 60);
				Assert.False(scoop.GetComponent<IceCreamPicker>().m_Picked);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheDoughRolledWithThePinBecomesABaseToppingsStickAndTheOvenBakesItOverHighFlames()
		{
			using (TestHost.Enter("Floor1a"))
			{
				Transform dough = F0("DoughBox/Dough"), pin = F0("RollingPin");
				Host.Drag(dough.position + new Vector3(0f, 0.15f, 0f), dough.position + new Vector3(1.2f, 0.15f, 0f));
				Player.RunSeconds(0.5f);
				Vector3 at = dough.position + new Vector3(0f, 0.4f, 0f);
				Hold(pin.position + new Vector3(0f, 0.1f, 0f), at, 0, false);
				// 100 one-frame moves alternating 0.15 right and 0.15 left of the dough's top roll
				// the pin back and forth.
				for (int i = 0; i < 100; i++) { Player.TouchMove(0, Host.ToScreen(at + new Vector3(i % 2 == 0 ? 0.15f : -0.15f, 0f, 0f))); Player.Step(); }
				Player.TouchUp(0);
				Player.Step(2);

				Dough d = dough.GetComponent<Dough>();
				Assert.True(d.m_Rolled);
				Assert.True(dough.Find("Pizza").gameObject.activeSelf);
				Assert.False(dough.GetComponent<SpriteRenderer>().enabled);
				// Single throws unless exactly one other Dough sits beside this one, and that one
				// must stay unrolled.
				Assert.False(dough.parent.GetComponentsInChildren<Dough>().Single(x => x != d).m_Rolled);
				Assert.Contains("Bling", Player.PlayedSounds);

				Transform salami = F0("Salami");
				Host.Drag(salami.position + new Vector3(0f, 0.05f, 0f), dough.position + new Vector3(0.2f, 0.1f, 0f));
				// A topping dropped on the dough becomes its child, counts as one product and has
				// its collider turned off.
				Assert.Same(dough, salami.parent);
				Assert.Equal(1, d.m_ProductCount);
				Assert.False(salami.GetComponent<BoxCollider2D>().enabled);

				Transform log = F0("Stove/Log"), oven = F0("Stove/PizzaOven");
				Host.Drag(log.position + new Vector3(0f, 0.1f, 0f), F0("Stove/Flames").position + new Vector3(0.3f, 0.1f, 0f));
				Player.RunSeconds(0.5f);
				Host.Tap(log.position + new Vector3(0f, 0.1f, 0f));
				Host.Tap(log.position + new Vector3(0f, 0.1f, 0f));
				// Two taps on the log lying in the flames raise the multiplier to 1.4.
				Assert.Equal(1.4f, F0("Stove/Flames").GetComponent<FlameResizer>().m_Multiplier, 3);

				Host.Drag(dough.position + new Vector3(0f, 0.6f, 0f), oven.position + new Vector3(0f, 0.6f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Same(oven, dough.parent);
				// In the oven the pizza turns eatable while particles and sound run. After 8
				// seconds both stop, and dragging the pizza out puts it back under Floor0.
				Assert.True(dough.GetComponent<CanEatFood>().m_Eatable);
				Assert.True(oven.Find("Particle").GetComponent<ParticleSystem>().emission.enabled);
				Assert.True(oven.GetComponent<AudioSource>().enabled);

				Player.RunSeconds(8f);
				Assert.False(oven.Find("Particle").GetComponent<ParticleSystem>().emission.enabled);
				Assert.False(oven.GetComponent<AudioSource>().enabled);
				Host.Drag(oven.position + new Vector3(0f, 0.3f, 0f), oven.position + new Vector3(-2f, 0.3f, 0f));
				Assert.Same(Host.Find("Game/Floor0").transform, dough.parent);
				Assert.Empty(Player.Exceptions);
			}
		}
	

		[Fact]
		public void TheDrinksMachineDropsItsFrontCanAndTheSodaTapFillsTheCupUnderIt()
		{
			using (TestHost.Enter("Floor1a"))
			{
				DrinkBoxGroup row = F0("DrinksMashine/Drinks").GetComponent<DrinkBoxGroup>();
				GameObject front = row.m_Drinks[0], back = row.m_Drinks[2];
				Host.Tap(row.transform.position + new Vector3(0f, 0.3f, 0f));
				Host.Tap(row.transform.position + new Vector3(0f, 0.3f, 0f));
				Player.RunSeconds(1.5f);
				// Two taps drop only one can. It lands within 0.2 of the drop target on x, the old
				// back can moves to index 1, index 2 holds an active can, four GravityObjects
				// remain and the machine sound plays exactly once.
				Assert.Equal(F0("DrinksMashine/DropTarget").position.x, front.transform.position.x, 0.2f);
				Assert.Same(back, row.m_Drinks[1]);
				Assert.True(row.m_Drinks[2].activeSelf);
				Assert.Equal(4, row.GetComponentsInChildren<GravityObject>().Length);
				Assert.Single(Player.PlayedSounds, "DrinkMashine");
				// Tapping the dropped can moves it out of the machine into the floor object.
				Host.Tap(front.transform.position + new Vector3(0.2f, 0.05f, 0f));
				Assert.Same(Host.Find("Game/Floor0").transform, front.transform.parent);

				Transform cup = F0("Cup"), spout = F0("SodaMashine/Spout");
				Host.Drag(cup.position + new Vector3(0f, 0.2f, 0f), spout.position + new Vector3(0f, 0.6f, 0f));
				Player.RunSeconds(3f);
				// After 3 seconds under the spout, the cup is parented to it and filled to 1 with
				// the colour (0.6, 0.3, 0.1).
				Assert.Same(spout, cup.parent);
				Assert.Equal(1f, cup.GetComponent<FillableWater>().m_Value, 2);
				Assert.Equal(new Color(0.6f, 0.3f, 0.1f), cup.Find("PotWater").GetComponent<SpriteRenderer>().color);
				Assert.Contains("CoffeMashine3", Player.PlayedSounds);

				ParticleSystem flow = spout.Find("Particle").GetComponent<ParticleSystem>();
				// The button starts the flow, which stops again within 1.1 seconds.
				Host.Tap(F0("SodaMashine/Button").position + new Vector3(0f, 0.15f, 0f));
				Assert.True(flow.emission.enabled);
				Player.RunSeconds(1.1f);
				Assert.False(flow.emission.enabled);
				Host.Drag(cup.position + new Vector3(0f, 0.2f, 0f), cup.position + new Vector3(-1.5f, 0.2f, 0f));
				Assert.Same(Host.Find("Game/Floor0").transform, cup.parent);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheGrillSmokesWhileFoodLiesOnItAndTheFryerTurnsAPotatoIntoFries()
		{
			using (TestHost.Enter("Floor1a"))
			{
				Transform burger = F0("Stove/Burger"), grill = F0("Stove/Grill");
				ParticleSystem smoke = grill.Find("Particle").GetComponent<ParticleSystem>();
				// Smoke and grill sound follow the burger: on within 5 frames of landing on the
				// grill, off within 5 frames of lifting it away.
				Host.Drag(burger.position + new Vector3(0f, 0.1f, 0f), grill.position + new Vector3(0f, 0.3f, 0f));
				Player.Step(5);
				Assert.True(smoke.emission.enabled && grill.GetComponent<AudioSource>().enabled);
				Host.Drag(burger.position + new Vector3(0f, 0.1f, 0f), burger.position + new Vector3(0f, 2f, 0f));
				Player.Step(5);
				Assert.False(smoke.emission.enabled || grill.GetComponent<AudioSource>().enabled);

				GameObject potato = F0("Potato").gameObject;
				Transform fryer = F0("FoodExchanger");
				Host.Drag(potato.transform.position + new Vector3(0f, 0.15f, 0f), fryer.position + new Vector3(0f, 0.8f, 0f));
				Player.RunSeconds(4f);
				// Unity's equality treats a destroyed object as null, so this checks that the
				// potato was destroyed. The fries then appear as a root object about one unit
				// right of the fryer, at unit scale.
				Assert.True(potato == null);
				GameObject fries = Player.RootObjects().Single(g => g.name.StartsWith("Fries"));
				Assert.Equal(fryer.position.x + 1f, fries.transform.position.x, 0.25f);
				Assert.Equal(Vector3.one, fries.transform.localScale);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ShrimpDroppedOnRiceShowsItsToppingAndTheKetchupTiltsAndPoursWhileHeld()
		{
			using (TestHost.Enter("Floor1"))
			{
				Transform rice = F0("Rice");
				GameObject shrimp = F0("Shrimp").gameObject;
				Host.Drag(shrimp.transform.position + new Vector3(0f, 0.1f, 0f), rice.position + new Vector3(0f, 0.5f, 0f));
				Player.Step(2);
				// The shrimp is destroyed, and among the rice's children only the one named Shrims
				// is active.
				Assert.True(shrimp == null);
				Assert.Equal(new[] { "Shrims" }, rice.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

				Transform ketchup = F0("Ketchup");
				ParticleSystem drops = ketchup.Find("Particle").GetComponent<ParticleSystem>();
				Assert.False(drops.emission.enabled);
				// Held above the rice without lifting, the bottle tilts to 35 degrees and pours;
				// half a second after release it is upright again and stops.
				Hold(ketchup.position + new Vector3(0f, 0.3f, 0f), rice.position + new Vector3(0f, 1.5f, 0f), 20, false);
				Assert.Equal(35f, ketchup.localEulerAngles.z, 1);
				Assert.True(drops.emission.enabled);
				Player.TouchUp(0);
				Player.RunSeconds(0.5f);
				Assert.Equal(0f, ketchup.localEulerAngles.z, 1);
				Assert.False(drops.emission.enabled);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
