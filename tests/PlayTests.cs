/*
 * Checks the character drawer and the floor's drag physics on floor 3 through simulated screen
 * touches. Swipe moves a finger in screen space and can pause before lifting. Carry converts world
 * points and pauses 10 frames, so the release throws nothing, while a short Swipe makes a throw.
 * The drawer is reached through App._Instance and is opened by clicking the selection button and
 * waiting 70 frames. Tests compare parents, scales, heights, depths and counts with the PlayProps
 * and Scenes values.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J08 the character drawer, J09 drag, drop, gravity, depth order, throw and slide.</summary>
	public class PlayTests
	{
		static CharSelectionRefactor Drawer { get { return App._Instance.m_CharSelectionR; } }
		static Transform Floor2 { get { return Scenes.Floors[2].transform; } }

		/// <summary>
		/// Drawer characters live under Game/CharSelection/Rig as Kid1, Kid2 and so on.
		/// </summary>
		static Character Kid(int n) { return Host.Find("Game/CharSelection/Rig/Kid" + n).GetComponent<Character>(); }

		/// <summary>A finger moved from one screen point to another over some frames, held still a while, then lifted.</summary>
		static void Swipe(Vector2 from, Vector2 to, int frames = 20, int still = 0)
		{
			Player.TouchDown(0, from);
			Player.Step(2);
			// The move is spread over the given frame count, so fewer frames over the same
			// distance make a faster finger: the throw below covers 300 px in 6 frames, 50 px a
			// frame.
			for (int i = 1; i <= frames; i++)
			{
				Player.TouchMove(0, Vector2.Lerp(from, to, (float)i / frames));
				Player.Step();
			}
			// Still frames before the release let the finger stop, which Carry uses so its drop
			// has no throw speed.
			Player.Step(still);
			Player.TouchUp(0);
			Player.Step(2);
		}

		/// <summary>A thing carried from one world point to another and set down without a throw.</summary>
		static void Carry(Vector3 from, Vector3 to) { Swipe(Host.ToScreen(from), Host.ToScreen(to), 20, 10); }

		/// <summary>The screen point over a character in the open drawer.</summary>
		static Vector2 InDrawer(Character c) { return Drawer.m_Camera.WorldToScreenPoint(c.transform.position + new Vector3(0f, 0.6f, 0f)); }

		/// <summary>
		/// Enters floor 3 with "a" through NavigationTests and clicks the selection button; 70
		/// frames let the drawer finish opening.
		/// </summary>
		static Host OpenDrawer()
		{
			Host host = NavigationTests.EnterFloor3("a");
			Player.Click(Host.Find("Game/App/GUI/Selection/Button"));
			Player.Step(70);
			return host;
		}

		[Fact]
		public void DrawerOpensAndACharacterIsDraggedOutOntoTheFloorAndBackIn()
		{
			using (OpenDrawer())
			{
				Assert.True(Drawer.m_Opened);
				Assert.True(Host.Find("Game/CharSelection/Rig").activeInHierarchy);
				Assert.False(Host.Find("Game/App/GUI/Selection/Button/Tip").activeSelf);
				// While the drawer is open the main camera sits 2 above the floor's ground; after
				// it closes, 4 above.
				Assert.Equal(Scenes.GroundY(2) + 2f, NavigationTests.Cam.transform.position.y, 2);

				Character kid = Kid(1);
				// A fixed screen point over the floor; 90 frames let the character fall to the
				// ground.
				Swipe(InDrawer(kid), new Vector2(1133f, 700f));
				Player.Step(90);
				Assert.Same(Floor2, kid.transform.parent);
				Assert.False(kid.m_InGUI);
				Assert.Equal(PlayProps.DrawerCount - 1, Drawer.m_CharactersInGUI.Count);
				// On the floor the character's scale is 3.92 and in the drawer 2.5, and the
				// drawer's count goes down and back up by one.
				Assert.Equal(3.92f, kid.transform.localScale.x, 2);
				Assert.Equal(Scenes.GroundY(2), kid.transform.position.y, 2);

				Vector3 body = kid.transform.position + new Vector3(0f, 1.2f, 0f);
				// Dragging the character straight down to screen y 100 puts it back in the drawer.
				Swipe(Host.ToScreen(body), new Vector2(Host.ToScreen(body).x, 100f));
				Player.Step(60);
				Assert.Same(Host.Find("Game/CharSelection/Rig").transform, kid.transform.parent);
				Assert.True(kid.m_InGUI);
				Assert.Equal(PlayProps.DrawerCount, Drawer.m_CharactersInGUI.Count);
				Assert.Equal(2.5f, kid.transform.localScale.x, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ACharacterTappedInTheDrawerLetsItsDragPoseGo()
		{
			using (OpenDrawer())
			{
				Character kid = Kid(1);
				Player.TouchDown(0, InDrawer(kid));
				Player.Step(5);
				Player.TouchUp(0);
				Player.Step(60);
				// After a short tap the drag pose on animator layer 3 must be fully released,
				// weight 0.
				Assert.Equal(0f, kid.m_Animator.GetLayerWeight(3));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void DrawerScrollsInItsBoundsClosesByItselfAndLocksNoCharacterOnDesktop()
		{
			using (OpenDrawer())
			{
				Transform cam = Drawer.m_Camera.transform;
				float x = cam.position.x;
				Vector2 gap = Drawer.m_Camera.WorldToScreenPoint(new Vector3(4.5f, -39f, 0f));
				// A leftward swipe over the drawer moves its camera right by more than half a
				// unit.
				Swipe(gap, gap + new Vector2(-400f, 0f));
				Assert.True(cam.position.x > x + 0.5f);
				Swipe(gap, gap + new Vector2(-3000f, 0f));
				Player.Step(60);
				// Overscrolling stops at this bound; with 8 characters 2 units apart it is 16 + 2
				// − 2.667 = 15.33, compared to one decimal.
				float maxX = PlayProps.DrawerCount * Drawer.m_CharacterPlacementSpace + 2f - 1.5f * 16f / 9f;
				Assert.Equal(maxX, cam.position.x, 1);

				// no ads on the desktop: the lock-listed character shows no lock and comes out as any other
				Character locked = Kid(PlayProps.LockedKid);
				Assert.Contains(locked, Drawer.m_LockCharacters);
				Assert.False(locked.transform.Find("UserLock_" + PlayProps.LockedKid).gameObject.activeSelf);
				Assert.True(locked.m_CanDrag);
				Swipe(InDrawer(locked), new Vector2(1133f, 700f));
				Assert.Same(Floor2, locked.transform.parent);
				// Coming out sets no lock key for it.
				Assert.False(PlayerPrefs.HasKey("LockCharacter_" + PlayProps.LockedKid));

				// The drawer is still open 9 s later and closed 2 s after that; 70 more frames
				// hide the rig and raise the camera.
				Player.RunSeconds(9f);
				Assert.True(Drawer.m_Opened);
				Player.RunSeconds(2f);
				Assert.False(Drawer.m_Opened);
				Player.Step(70);
				Assert.False(Host.Find("Game/CharSelection/Rig").activeSelf);
				Assert.Equal(Scenes.GroundY(2) + 4f, NavigationTests.Cam.transform.position.y, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheDrawerButtonLeavesOnLockedFloorsAndTheDrawerClosesForTheElevator()
		{
			using (OpenDrawer())
			{
				// Going down to a locked floor closes the drawer and moves the button to x −94.5;
				// going up brings it back to 94.5.
				Player.Click(Host.Find("Game/App/GUI/Down/Down"));
				Player.Step(150);
				Assert.False(Drawer.m_Opened);
				Assert.Equal(-94.5f, ((RectTransform)Host.Find("Game/App/GUI/Selection/Button").transform).anchoredPosition.x, 1);
				Player.Click(Host.Find("Game/App/GUI/Up/Up"));
				Player.Step(150);
				Assert.Equal(94.5f, ((RectTransform)Host.Find("Game/App/GUI/Selection/Button").transform).anchoredPosition.x, 1);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ADroppedCrateFallsOnTheLedgeOrTheFloorAndSitsInDepthOrder()
		{
			using (NavigationTests.EnterFloor3("a"))
			{
				NavigationTests.PanToRightEnd();
				Transform crate = Floor2.Find("Crate");
				// Released 2 above the ledge near its left end, the crate falls onto ShelfTop
				// within half a unit of the release x.
				Carry(crate.position + new Vector3(0f, 0.4f, 0f), new Vector3(PlayProps.ShelfMinX + 1f, PlayProps.ShelfTop + 2f, 0f));
				Player.Step(60);
				Assert.Equal(PlayProps.ShelfTop, crate.position.y, 2);
				Assert.InRange(crate.position.x, PlayProps.ShelfMinX + 0.5f, PlayProps.ShelfMinX + 1.5f);
				float onLedge = crate.position.z;

				// At x 16.5 it is off the ledge, so it falls to the ground and gets a smaller z
				// than on the ledge, and a Drop sound has played.
				Carry(crate.position + new Vector3(0f, 0.4f, 0f), new Vector3(16.5f, PlayProps.ShelfTop + 2f, 0f));
				Player.Step(60);
				Assert.Equal(Scenes.GroundY(2), crate.position.y, 2);
				Assert.True(crate.position.z < onLedge);
				Assert.Contains("Drop", Player.PlayedSounds);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void HeldThingsComeToTheFrontAThrownCrateSlidesAndCharactersAndBottlesSettle()
		{
			using (NavigationTests.EnterFloor3("a"))
			{
				// a character dropped where another stands is set apart in depth
				Character c = Scenes.Character;
				Player.Click(Host.Find("Game/App/GUI/Selection/Button"));
				Player.Step(70);
				Character kid = Kid(2);
				// A drawer kid dropped on the scene's character stands at its height but at least
				// 0.12 apart in z.
				Swipe(InDrawer(kid), Host.ToScreen(c.transform.position + new Vector3(0f, 1f, 0f)));
				Player.Step(90);
				Assert.Equal(c.transform.position.y, kid.transform.position.y, 2);
				Assert.True(Mathf.Abs(kid.transform.position.z - c.transform.position.z) >= 0.12f);
				Player.Click(Host.Find("Game/App/GUI/Selection/Button"));
				Player.Step(70);

				NavigationTests.PanToRightEnd();
				Transform crate = Floor2.Find("Crate");
				float idleZ = crate.position.z;
				// Drop sounds are counted first so that exactly one new one can be required for
				// the release.
				int drops = Player.PlayedSounds.Count(s => s == "Drop");
				Player.TouchDown(0, Host.ToScreen(crate.position + new Vector3(0f, 0.4f, 0f)));
				Player.Step(3);
				// Held, the crate's z is 5 less than at rest; released, it returns to rest depth.
				Assert.Equal(idleZ - 5f, crate.position.z, 1);
				Player.TouchUp(0);
				Player.Step(2);
				Assert.Equal(idleZ, crate.position.z, 1);
				Assert.Equal(drops + 1, Player.PlayedSounds.Count(s => s == "Drop"));

				// a quick throw to the left: the crate slides on with its slide sound, then stops
				Vector2 from = Host.ToScreen(crate.position + new Vector3(0f, 0.4f, 0f));
				// 300 px left in six frames make a throw; the crate must slide over a unit past
				// the release point, stop, and stop its audio.
				Swipe(from, from + new Vector2(-300f, 0f), 6);
				float released = crate.position.x;
				Assert.Contains("Slide", Player.PlayedSounds);
				Player.Step(120);
				Assert.True(crate.position.x < released - 1f);
				float stopped = crate.position.x;
				Player.Step(30);
				Assert.Equal(stopped, crate.position.x, 3);
				Assert.False(crate.GetComponent<AudioSource>().isPlaying);

				// the bottle lies on the floor and stands up on the ledge
				Transform bottle = Floor2.Find("Bottle");
				// On the floor the bottle lies at 270°; on the ledge it is set upright at 0.
				Assert.Equal(270f, bottle.localEulerAngles.z, 0);
				Carry(bottle.position + new Vector3(0.4f, 0f, 0f), new Vector3(PlayProps.ShelfMaxX - 0.5f, PlayProps.ShelfTop + 1f, 0f));
				Player.Step(60);
				Assert.Equal(PlayProps.ShelfTop, bottle.position.y, 2);
				Assert.Equal(0f, bottle.localEulerAngles.z, 0);

				// let go lying at the floor's right end, where one side's ray passes the ground, it still falls
				Carry(bottle.position + new Vector3(0.1f, 0.4f, 0f), new Vector3(19.9f, PlayProps.ShelfTop + 1f, 0f));
				Player.Step(60);
				// At the floor's right end it comes to rest 0.15 above the ground.
				Assert.Equal(Scenes.GroundY(2) + 0.15f, bottle.position.y, 2);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
