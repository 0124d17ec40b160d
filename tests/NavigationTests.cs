/*
 * Checks the title menu, floor entry, the return to the menu, the elevator, camera panning and
 * touch dispatch on a running game, mostly through clicks on scene paths and touches placed with
 * Host.ToScreen. EnterFloor3 starts the game on floor index 2 from either side, and the floor
 * tests share PanToRightEnd, Press and the Cam shortcut. Positions are checked against
 * Scenes.GroundY, MinX and MaxX, and the current floor is read from App._Instance.m_Camera.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
	/// <summary>J02-J07: the title menu, entering the floors, back to the menu, the elevator, the camera and touch dispatch.</summary>
	public class NavigationTests
	{
		internal static Camera Cam { get { return Camera.main; } }
		/// <summary>
		/// Uses activeInHierarchy, so a child under a hidden parent counts as hidden.
		/// </summary>
		static bool Shown(string path) { return Host.Find(path).activeInHierarchy; }
		/// <summary>
		/// The cast to RectTransform means the path must lead to a UI element.
		/// </summary>
		static Vector2 Anchored(string path) { return ((RectTransform)Host.Find(path).transform).anchoredPosition; }

		/// <summary>The game started and floor 3 (index 2) entered from its left side, or its right ("a").</summary>
		internal static Host EnterFloor3(string side = "")
		{
			Host host = TestHost.StartGame();
			TestHost.EnterFloor("Floor3" + side, 120);
			return host;
		}

		/// <summary>A drag high on floor 3 (over nothing) that pans the camera to the floor's right end.</summary>
		internal static void PanToRightEnd()
		{
			// Starts 3 units right of and 2 above the camera centre, with +10 on z moving the
			// point forward from the camera's depth. Dragging 12 units left pulls the view right,
			// and 60 frames let it settle.
			Vector3 p = Cam.transform.position + new Vector3(3f, 2f, 10f);
			Host.Drag(p, p + new Vector3(-12f, 0f, 0f));
			Player.Step(60);
		}

		/// <summary>A finger held on a world point for some frames, then lifted.</summary>
		static void Press(Vector3 world, int frames)
		{
			Player.TouchDown(0, Host.ToScreen(world));
			Player.Step(frames);
			Player.TouchUp(0);
			Player.Step(2);
		}

		[Fact]
		public void PlayOpensLevelSelectWithLockIconsAndBackOrEscapeReturn()
		{
			using (TestHost.StartGame())
			{
				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Assert.True(Shown("Intro/GUI/Levels"));
				Assert.True(Shown("Intro/GUI/Back"));
				Assert.False(Shown("Intro/GUI/Play"));
				// On both sides only floor 3 is unlocked: its Unlocked icon shows and every other
				// floor shows Locked.
				foreach (string side in new[] { "", "a" })
					for (int f = 1; f <= 4; f++)
					{
						Assert.Equal(f != 3, Shown("Intro/GUI/Levels/Floor" + f + side + "/Locked"));
						Assert.Equal(f == 3, Shown("Intro/GUI/Levels/Floor" + f + side + "/Unlocked"));
					}

				Player.Click(Host.Find("Intro/GUI/Back"));
				Player.Step(60);
				Assert.False(Shown("Intro/GUI/Levels"));
				Assert.True(Shown("Intro/GUI/Play"));
				Assert.False(Shown("Intro/GUI/Back"));

				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Assert.True(Shown("Intro/GUI/Levels"));
				Player.PressKey(KeyCode.Escape);
				Player.Step(60);
				Assert.False(Shown("Intro/GUI/Levels"));
				Assert.True(Shown("Intro/GUI/Play"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void MenuButtonsGrowWhilePressedAndTheIdleFigureStopsAfterPlay()
		{
			using (TestHost.StartGame())
			{
				GameObject play = Host.Find("Intro/GUI/Play");
				Transform anim = Host.Find("Intro/GUI/Anim").transform;
				Vector3 before = anim.localPosition;
				Player.Step(60);
				Assert.NotEqual(before, anim.localPosition);

				PointerEventData data = new PointerEventData(EventSystem.current);
				// The trigger gets pointer events directly, without a click, so press and release
				// can be separated by frames; 70 frames after release the button is back at scale
				// 1.
				play.GetComponent<EventTrigger>().OnPointerDown(data);
				Player.Step(30);
				Assert.True(play.transform.localScale.x > 1.1f);
				Assert.Contains("PressButton", Player.PlayedSounds);
				play.GetComponent<EventTrigger>().OnPointerUp(data);
				Player.Step(70);
				Assert.Equal(1f, play.transform.localScale.x, 2);

				Player.Click(play);
				// 300 frames after Play, the figure's position no longer changes over the next 120
				// frames.
				Player.Step(300);
				Vector3 stopped = anim.localPosition;
				Player.Step(120);
				Assert.Equal(stopped, anim.localPosition);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void AnIdleFigureWithOnePointGoesThereAndTheGameRunsOn()
		{
			TestHost.ResetEngine();
			// No game is started: a lone figure gets a TweenLocalPosition before RandomLocalTween
			// is added, and a list of just one point.
			RandomLocalTween figure = new GameObject("Anim", typeof(TweenLocalPosition)).AddComponent<RandomLocalTween>();
			figure.m_Positions = new List<Vector3> { new Vector3(0f, 60f, 0f) };
			// Stepping runs on a worker task with a ten-second limit, so stepping that never
			// returns fails the test instead of hanging it.
			Assert.True(Task.Run(() => Player.Step(90)).Wait(10000));
			Assert.Equal(new Vector3(0f, 60f, 0f), figure.transform.localPosition);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void EachFloorButtonEntersItsFloorFromItsSideAndTheDrawerButtonFollowsTheLock()
		{
			using (TestHost.StartGame())
			{
				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				for (int f = 1; f <= 4; f++)
					foreach (string side in new[] { "", "a" })
					{
						Player.Click(Host.Find("Intro/GUI/Levels/Floor" + f + side));
						Player.Step(120);
						Assert.False(Shown("Intro/GUI"));
						Assert.True(Scenes.Floors[f - 1].activeInHierarchy);
						Assert.Equal(f - 1, App._Instance.m_Camera.m_CurrentFloor);
						// Example: floor 2 from side a shows Floors[1], sets m_CurrentFloor to 1
						// and puts the camera at x 6, y GroundY(1) + 4; side "" gives x -6. The
						// drawer button sits at x 94.5 only on floor 3, the unlocked one.
						Assert.Equal(Scenes.GroundY(f - 1) - 1f + 5f, Cam.transform.position.y, 2);
						Assert.Equal(side == "a" ? 6f : -6f, Cam.transform.position.x, 2);
						Assert.Equal(f == 3 ? 94.5f : -94.5f, Anchored("Game/App/GUI/Selection/Button").x, 1);

						Player.Click(Host.Find("Game/App/GUI/Home"));
						Player.Step(120);
						Assert.True(Shown("Intro/GUI/Levels"));
					}
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ReloadAsksForAVideoThenReloadsTheGame()
		{
			using (EnterFloor3())
			{
				Player.Click(Host.Find("Game/App/GUI/Home"));
				Player.Step(120);
				// Coming home from a floor allows a reload, and the Reload button is placed at y
				// -100.
				Assert.True(App._CanReload);
				Assert.Equal(-100f, Anchored("Intro/GUI/Reload").y, 1);

				Player.Click(Host.Find("Intro/GUI/Reload"));
				Player.Step(2);
				Assert.True(Shown("Intro/GUI/ReloadTips"));
				GameObject oldGame = Scenes.Game;
				Player.Click(Host.Find("Intro/GUI/ReloadTips/Watch"));
				Player.Step(120);

				Assert.False(App._CanReload);
				// The old game object is destroyed, and the menu is back at Play with the level
				// list hidden.
				Assert.True(oldGame == null);
				Assert.True(Shown("Intro/GUI/Play"));
				Assert.False(Shown("Intro/GUI/Levels"));

				// the reloaded game keeps the fetched values: its watch-ad button is offered and picks a channel
				TestHost.EnterFloor("Floor4");
				// Floor4 is index 3, so its WatchAd sits under Game/Floor3.
				GameObject watch = Host.Find("Game/Floor3/LockContent/WatchAd");
				Assert.True(watch.activeInHierarchy);
				Host.Tap(watch.transform.position);
				Assert.Equal("https://youtube.com/watch?v=video1", Handheld.LastMovie);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void HomeAndEscapeGoBackToTheMenu()
		{
			using (EnterFloor3())
			{
				Player.Click(Host.Find("Game/App/GUI/Home"));
				Player.Step(120);
				Assert.True(Shown("Intro/GUI/Levels"));
				// Home hides the game object and the floor button shows it again; Escape then
				// hides it the same way.
				Assert.False(Scenes.Game.activeSelf);

				Player.Click(Host.Find("Intro/GUI/Levels/Floor3"));
				Player.Step(120);
				Assert.True(Scenes.Game.activeSelf);
				Player.PressKey(KeyCode.Escape);
				Player.Step(120);
				Assert.True(Shown("Intro/GUI/Levels"));
				Assert.False(Scenes.Game.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void EscapeIsIgnoredWhileTheParentalGateIsOpenAndHomeClosesTheDrawer()
		{
			using (EnterFloor3())
			{
				// InitLock opens the parental gate, and Escape meanwhile leaves the game active.
				KidLock._Instance.InitLock();
				Player.Step(30);
				Player.PressKey(KeyCode.Escape);
				Player.Step(120);
				Assert.True(Scenes.Game.activeSelf);
				Assert.False(KidLock._Instance.m_Opened);

				Player.Click(Host.Find("Game/App/GUI/Selection/Button"));
				Player.Step(60);
				Assert.True(App._Instance.m_CharSelectionR.m_Opened);
				// A single Escape closes the drawer and also leaves the game.
				Player.PressKey(KeyCode.Escape);
				Player.Step(120);
				Assert.False(App._Instance.m_CharSelectionR.m_Opened);
				Assert.False(Scenes.Game.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void GuiAndInWorldElevatorButtonsChangeTheFloor()
		{
			using (EnterFloor3())
			{
				Player.Click(Host.Find("Game/App/GUI/Up/Up"));
				Player.Step(150);
				Assert.Equal(3, App._Instance.m_Camera.m_CurrentFloor);
				// Index 3 is one floor above floor 3's index 2. The camera rests 4 above that
				// floor's ground, the floor left behind is deactivated, and DoorL sits at its
				// tween's end point.
				Assert.Equal(Scenes.GroundY(3) + 4f, Cam.transform.position.y, 2);
				Assert.False(Scenes.Floors[2].activeSelf);
				Assert.Equal(Scenes.Floors[3].transform.Find("DoorL").GetComponent<TweenLocalPosition>().to, Scenes.Floors[3].transform.Find("DoorL").localPosition);

				// Dragging 10 units right pans the view left so ElevatorButton0 in the world can
				// be tapped; it sends the lift to index 0.
				Host.Drag(Cam.transform.position + new Vector3(-4f, 0f, 10f), Cam.transform.position + new Vector3(6f, 0f, 10f));
				Player.Step(60);
				Host.Tap(Scenes.Floors[3].transform.Find("ElevatorButton0").position);
				Player.Step(150);
				Assert.Equal(0, App._Instance.m_Camera.m_CurrentFloor);
				Assert.Equal(Scenes.GroundY(0) + 4f, Cam.transform.position.y, 2);

				// Writing m_Floor directly also moves the camera, here to index 1 within 90
				// frames.
				App._Instance.m_Camera.m_Floor = 1;
				Player.Step(90);
				Assert.Equal(Scenes.GroundY(1) + 4f, Cam.transform.position.y, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void EndFloorsSwapInTheDeactivatedButtonsInputWaitsForTheTripAndRidersComeAlong()
		{
			using (EnterFloor3())
			{
				// the character carried into the elevator rides it
				Character rider = Scenes.Character;
				// The character is dragged left, the view is panned, and the character is dragged
				// further into the lift, where it is parented to Elevator.
				Host.Drag(rider.transform.position + Vector3.up, new Vector3(-10f, Scenes.GroundY(2) + 1f, 0f));
				Vector3 p = Cam.transform.position + new Vector3(0f, 0f, 10f);
				Host.Drag(p, p + new Vector3(8f, 0f, 0f));
				Player.Step(60);
				Host.Drag(rider.transform.position + Vector3.up, new Vector3(-18f, Scenes.GroundY(2) + 1f, 0f));
				Player.Step(30);
				Assert.Same(Scenes.Game.transform.Find("Elevator"), rider.transform.parent);

				Player.Click(Host.Find("Game/App/GUI/Up/Up"));
				float x = Cam.transform.position.x;
				// A drag during the trip leaves the camera's x unchanged.
				Host.Drag(p, p + new Vector3(5f, 0f, 0f));
				Assert.Equal(x, Cam.transform.position.x, 3);
				Player.Step(150);
				Assert.Equal(3, rider.m_Floor);
				Assert.Equal(Scenes.GroundY(3), rider.transform.position.y, 2);
				// On the top floor Up is swapped for Up_Deactivated, and clicking that does not
				// move the lift.
				Assert.False(Shown("Game/App/GUI/Up/Up"));
				Assert.True(Shown("Game/App/GUI/Up/Up_Deactivated"));
				Assert.True(Shown("Game/App/GUI/Down/Down"));
				Player.Click(Host.Find("Game/App/GUI/Up/Up_Deactivated"));
				Player.Step(150);
				Assert.Equal(3, App._Instance.m_Camera.m_CurrentFloor);

				for (int i = 0; i < 3; i++)
				{
					Player.Click(Host.Find("Game/App/GUI/Down/Down"));
					Player.Step(150);
				}
				// Three trips down reach index 0 with the rider; there Down is swapped for
				// Down_Deactivated and Up returns.
				Assert.Equal(0, App._Instance.m_Camera.m_CurrentFloor);
				Assert.Equal(0, rider.m_Floor);
				Assert.False(Shown("Game/App/GUI/Down/Down"));
				Assert.True(Shown("Game/App/GUI/Down/Down_Deactivated"));
				Assert.True(Shown("Game/App/GUI/Up/Up"));
				Assert.False(Shown("Game/App/GUI/Up/Up_Deactivated"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void DragOnEmptySpacePansTheCameraWhichGlidesOnAndStaysInBounds()
		{
			using (EnterFloor3("a"))
			{
				Transform backdrop = Scenes.Floors[2].transform.Find("Backdrop");
				AudioSource radio = Scenes.Floors[2].transform.Find("Radio").GetComponent<AudioSource>();
				Host.Tap(radio.transform.position);
				Assert.True(radio.isPlaying);
				Assert.Equal(1f, radio.volume);

				// a thing held at the screen's left edge draws the camera after it, past the middle of the floors
				Vector2 held = Host.ToScreen(Scenes.Character.transform.position + Vector3.up);
				Player.TouchDown(0, held);
				Player.Step(2);
				Player.TouchMove(0, new Vector2(20f, held.y));
				// A touch held at screen x 20 for 180 frames pulls the camera below x -1.
				Player.Step(180);
				Player.TouchUp(0);
				Player.Step(2);
				Assert.True(Cam.transform.position.x < -1f);

				Vector3 start = Cam.transform.position;
				Vector3 p = start + new Vector3(0f, 2f, 10f);
				Host.Drag(p, p + new Vector3(-3f, 0f, 0f), 10);
				float released = Cam.transform.position.x;
				// A short drag left moves the camera right by more than one unit, and it keeps
				// gliding after release with the backdrop following its x.
				Assert.True(released > start.x + 1f);
				Player.Step(60);
				Assert.True(Cam.transform.position.x > released);
				Assert.Equal(Cam.transform.position.x, backdrop.position.x, 3);

				Host.Drag(p, p + new Vector3(-30f, 0f, 0f), 10);
				Player.Step(120);
				// Long drags clamp the camera centre 5 × 16 / 9 ≈ 8.89 units inside MaxX and MinX;
				// at this distance the radio's volume is below 0.8.
				Assert.Equal(Scenes.MaxX - 5f * 16f / 9f, Cam.transform.position.x, 2);
				Assert.True(radio.volume < 0.8f);
				Host.Drag(p, p + new Vector3(40f, 0f, 0f), 10);
				Player.Step(120);
				Assert.Equal(Scenes.MinX + 5f * 16f / 9f, Cam.transform.position.x, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TouchesReachTheObjectUnderTheFingerAndItsNearestHandlers()
		{
			using (EnterFloor3("a"))
			{
				PanToRightEnd();
				InertableObject box = Scenes.Floors[2].transform.Find("Crate").GetComponent<InertableObject>();
				Vector3 boxAt = box.transform.position;
				int near = 0, far = 0, up = 0;
				GameObject a = new GameObject("near"), b = new GameObject("far");
				a.transform.position = boxAt + new Vector3(0.5f, 0f, 0f);
				b.transform.position = boxAt + new Vector3(-0.8f, 0f, 0f);
				// a is 0.5 from the crate and b is 0.8, so the first press reaches only the nearer
				// Click handler on a; the Up handler, added with 5, fires as well.
				box.AddEvent(ActionType.Click, a, () => near++);
				box.AddEvent(ActionType.Click, b, () => far++);
				box.AddEvent(ActionType.Up, a, () => up++, 5f);

				Press(boxAt + new Vector3(0f, 0.4f, 0f), 10);
				Assert.Equal(1, near);
				Assert.Equal(0, far);
				Assert.Equal(1, up);

				// With a's Click handler removed, the next press reaches b.
				box.RemoveEvent(ActionType.Click, a);
				Press(box.transform.position + new Vector3(0f, 0.4f, 0f), 10);
				Assert.Equal(1, near);
				Assert.Equal(1, far);

				// a press of half a second or more is no click; the handle passes the touch to the box
				Press(box.transform.Find("Handle").position, 40);
				// Up counts every press: 1, then 2, then 3 after the long one.
				Assert.Equal(1, far);
				Assert.Equal(3, up);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
