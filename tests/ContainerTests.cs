/*
 * Drives the running game with taps and drags on props and checks their parent, position, sprite
 * and sounds, and that no exception was logged. Each test opens a scene with TestHost.Enter inside
 * a using block, so the host is disposed before the next scene or test. F turns a floor index and
 * a child path into a transform, and Up gives touch points just above it. Each gesture is followed
 * by a RunSeconds wait so moves, falls and snaps finish before the asserts.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J16-J17: the props of example/Props/ContainerProps.cs, used with touches on the running game.</summary>
	public class ContainerTests
	{
		/// <summary>
		/// Builds the path Game/Floor&lt;n&gt;, adding /path when one is given; with no path it
		/// returns the floor root, which the asserts use as the parent of a prop that was let go.
		/// The scene named Floor4 holds its objects under index 3, and Floor2a under index 1.
		/// </summary>
		static Transform F(int floor, string path = null) { return Host.Find("Game/Floor" + floor + (path == null ? "" : "/" + path)).transform; }

		/// <summary>
		/// Returns a point dy world units above the transform's position, with x and z unchanged;
		/// touches land there rather than exactly on the position.
		/// </summary>
		static Vector3 Up(Transform t, float dy) { return t.position + new Vector3(0f, dy, 0f); }

		[Fact]
		public void TheSweetsBoxDropsOneSweetAndTheNextOnlyOnceThatOneIsPicked()
		{
			using (TestHost.Enter("Floor4"))
			{
				Transform box = F(3, "SweetsBox");
				// There are two taps a second apart. The Single below and the single NuttsMachine
				// sound show that the second tap drops no new sweet while the first still lies at
				// local x 0.8.
				Host.Tap(Up(box, 0.5f));
				Player.RunSeconds(1f);
				Host.Tap(Up(box, 0.5f));
				Player.RunSeconds(1f);

				GameObject sweet = box.GetComponentsInChildren<GravityObject>().Single(s => s.gameObject.activeSelf).gameObject;
				Assert.Equal(new Vector3(0.8f, 0f, 0f), sweet.transform.localPosition);
				Assert.Single(Player.PlayedSounds, "NuttsMachine");

				// Dragging the sweet 1.6 units to the right of the box takes it away. Only then
				// does the next tap drop a second, different sweet at the same local spot.
				Host.Drag(Up(sweet.transform, 0.1f), Up(box, 0.1f) + new Vector3(1.6f, 0f, 0f));
				Player.RunSeconds(0.5f);
				// The float third argument 0.2f is an absolute tolerance, while an int third
				// argument, as in later asserts, rounds to that many decimal places.
				Assert.Equal(box.position.x + 1.6f, sweet.transform.position.x, 0.2f);
				Host.Tap(Up(box, 0.5f));
				Player.RunSeconds(1f);
				GameObject next = box.GetComponentsInChildren<GravityObject>().Single(s => s.gameObject.activeSelf && s.gameObject != sweet).gameObject;
				Assert.Equal(new Vector3(0.8f, 0f, 0f), next.transform.localPosition);
				Assert.Equal(2, Player.PlayedSounds.Count(s => s == "NuttsMachine"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void AToyReleasedInTheGiftBagGoesInAndComesOutWhenPicked()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Transform bag = F(1, "GiftBag"), teddy = F(1, "Teddy");
				Sprite empty = bag.GetComponent<SpriteRenderer>().sprite;
				Host.Drag(Up(teddy, 0.2f), Up(bag, 0.4f));
				Player.RunSeconds(1.5f);

				Assert.Same(bag, teddy.parent);
				Assert.Equal(new Vector3(0f, 0.3f, -0.1f), teddy.localPosition);
				// The teddy sits in the bag at local (0, 0.3, -0.1), tilted 15 degrees, and the
				// bag's counter reads 1.
				Assert.Equal(15f, teddy.localEulerAngles.z, 1);
				Assert.Same(bag.GetComponent<GiftBag>().m_FullSprite, bag.GetComponent<SpriteRenderer>().sprite);
				Assert.Equal(1, bag.GetComponent<GiftBag>().m_Counter);
				Assert.Contains("ClothesPick", Player.PlayedSounds);

				Host.Drag(Up(teddy, 0.2f), Up(bag, 0.2f) + new Vector3(1.5f, 0f, 0f));
				Player.RunSeconds(1f);
				// Dragging the teddy 1.5 units aside takes it out of the bag: it goes back under
				// the floor root with its tilt undone, and the bag shows its empty sprite again.
				Assert.Same(F(1), teddy.parent);
				Assert.Equal(0f, teddy.localEulerAngles.z, 1);
				Assert.Same(empty, bag.GetComponent<SpriteRenderer>().sprite);
				Assert.Contains("DropClothes", Player.PlayedSounds);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheTrayAndTheTruckCarryWhatIsReleasedOnThemAndLetItGoWhenPicked()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Transform tray = F(1, "Tray"), holder = F(1, "Tray/Holder"), donut = F(1, "Donut");
				Host.Drag(Up(donut, 0.1f), Up(holder, 0.1f));
				Player.RunSeconds(0.5f);
				Assert.Same(holder, donut.parent);
				Assert.Equal(holder.position.y, donut.position.y, 2);
				Assert.True(donut.GetComponent<GravityObject>().m_IsHolding);

				// The donut's x offset from the tray is saved first. After the tray is dragged 1
				// unit left, the unchanged offset shows that the donut rode along.
				float dx = donut.position.x - tray.position.x;
				Host.Drag(Up(tray, 0.1f), Up(tray, 0.1f) + new Vector3(-1f, 0f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Equal(1f, tray.position.x, 0.2f);
				Assert.Equal(dx, donut.position.x - tray.position.x, 2);
				Host.Drag(Up(donut, 0.1f), Up(donut, 0.1f) + new Vector3(2.5f, 0f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Same(F(1), donut.parent);
				// Once it is let go 2.5 units to the right, the donut is back under the floor
				// root, is no longer held, and rests at GroundY(1) + 4.
				Assert.Equal(Scenes.GroundY(1) + 4f, donut.position.y, 2);
				Assert.False(donut.GetComponent<GravityObject>().m_IsHolding);
				Assert.Empty(Player.Exceptions);
			}
			using (TestHost.Enter("Floor1"))
			{
				Transform car = F(0, "Car"), bed = F(0, "Car/Bed"), marble = F(0, "Marble");
				Host.Drag(Up(marble, 0.1f), bed.position);
				Player.RunSeconds(0.5f);
				Assert.Same(bed, marble.parent);
				Assert.True(marble.position.z < bed.position.z);
				float x = marble.position.x;
				// Tapping the car moves it, and 1.5 s later the marble riding on the bed is
				// exactly 5 units further along x.
				Host.Tap(Up(car, 0.3f));
				Player.RunSeconds(1.5f);
				Assert.Equal(x + 5f, marble.position.x, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ThePlateCarriesSmallFoodButNotACakeAndCupsStackOnEachOther()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Transform plate = F(1, "Plate"), cookie = F(1, "Cookie"), cake = F(1, "Cake");
				Host.Drag(Up(cookie, 0.1f), Up(plate, 0.15f));
				Player.RunSeconds(0.5f);
				Assert.Same(plate, cookie.parent);
				// The plate is grabbed 0.3 to the right of its centre and moved 0.5 left. The
				// cookie on it must follow to within 0.2 of the plate's x.
				Host.Drag(plate.position + new Vector3(0.3f, 0.07f, 0f), plate.position + new Vector3(-0.2f, 0.07f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Equal(plate.position.x, cookie.position.x, 0.2f);
				Assert.Equal(2.5f, plate.position.x, 0.2f);

				// A cake released on the plate is not taken and stays a child of the floor root.
				Host.Drag(Up(cake, 0.2f), Up(plate, 0.15f));
				Player.RunSeconds(0.5f);
				Assert.Same(F(1), cake.parent);

				Transform cup1 = F(1, "Cup1"), cup2 = F(1, "Cup2");
				// Cup2, released just above Cup1, snaps to Cup1's SnapPoint and is recorded as its
				// m_SnappedTop. Dragging Cup1 afterwards keeps Cup2 on that point.
				Host.Drag(Up(cup2, 0.2f), Up(cup1, 0.45f));
				Player.RunSeconds(1f);
				Assert.Same(cup1, cup2.parent);
				Assert.Equal(cup1.Find("SnapPoint").position, cup2.position);
				Assert.Same(cup2.GetComponent<PlaceSameObjetOnAnother>(), cup1.GetComponent<PlaceSameObjetOnAnother>().m_SnappedTop);
				Host.Drag(Up(cup1, 0.1f), Up(cup1, 0.1f) + new Vector3(1f, 0f, 0f));
				Player.RunSeconds(1f);
				Assert.Equal(cup1.Find("SnapPoint").position, cup2.position);

				// a third cup carried past the stack and let go away from it stays where it is let go
				Transform cup3 = ContainerProps.Cup(F(1), "Cup3", new Vector3(8f, 1f, 0f)).transform;
				// Raw touches spread the gesture over frames: 15 frames held before moving, 10
				// frames just beside the stack, then 10 frames two units past it before release.
				Player.TouchDown(0, Host.ToScreen(Up(cup3, 0.2f)));
				Player.Step(15);
				Player.TouchMove(0, Host.ToScreen(Up(cup1, 0.2f) + new Vector3(0.3f, 0f, 0f)));
				Player.Step(10);
				Player.TouchMove(0, Host.ToScreen(Up(cup1, 0.2f) + new Vector3(2f, 0f, 0f)));
				Player.Step(10);
				Player.TouchUp(0);
				Player.RunSeconds(1f);
				Assert.Same(F(1), cup3.parent);
				// Cup2, at the top of the stack, still has nothing snapped on it after the third
				// cup passed over.
				Assert.Null(cup2.GetComponent<PlaceSameObjetOnAnother>().m_SnappedTop);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ATakenNapkinUnfoldsAndLeavesAFoldedOneAndThePotatoBagSplashesInOil()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Transform pile = F(1, "Napkins");
				GameObject napkin = pile.Find("Napkin").gameObject;
				Host.Drag(Up(napkin.transform, 0.1f), Up(napkin.transform, 0.1f) + new Vector3(1f, 0f, 0f));
				Player.RunSeconds(0.5f);
				Assert.True(napkin.transform.Find("Unfolded").gameObject.activeSelf);
				// The new napkin is the only ExpandedInstance under the pile whose m_Dublicated is
				// false; Single fails if there is none or more than one. It appears folded, at the
				// pile's position.
				GameObject fresh = pile.GetComponentsInChildren<ExpandedInstance>().Single(n => !n.m_Dublicated).gameObject;
				Assert.False(fresh.transform.Find("Unfolded").gameObject.activeSelf);
				Assert.Equal(pile.position, fresh.transform.position);
				Assert.Empty(Player.Exceptions);
			}
			using (TestHost.Enter("Floor2"))
			{
				Transform bag = F(1, "PotatoBag"), pan = F(1, "OilPan");
				// Released 1.5 units above the pan, the bag rests 0.3 above it with one WaterSound
				// and no Drop. Moved aside, it falls to the ground line, and the last of those two
				// sounds is Drop.
				Host.Drag(Up(bag, 0.2f), Up(pan, 1.5f));
				Player.RunSeconds(1f);
				Assert.Equal(pan.position.y + 0.3f, bag.position.y, 2);
				Assert.Equal(new[] { "WaterSound" }, Player.PlayedSounds.Where(s => s == "WaterSound" || s == "Drop"));
				Host.Drag(Up(bag, 0.2f), Up(bag, 1.5f) + new Vector3(1.5f, 0f, 0f));
				Player.RunSeconds(1f);
				Assert.Equal(Scenes.GroundY(1), bag.position.y, 2);
				Assert.Equal("Drop", Player.PlayedSounds.Last(s => s == "WaterSound" || s == "Drop"));
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
