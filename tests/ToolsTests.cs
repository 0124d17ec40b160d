/*
 * Runs the game under the test host and checks three areas: the device language choosing texts and
 * the logo, the Christmas gift event, and the objects kept under Tools. StartGame resets the
 * engine, starts a host on a new data path, lets a hook change settings before any frame runs,
 * then steps 120 frames so the scenes have loaded. The host is returned for a using block, so each
 * test runs in its own game process. Tests then drive the Player with frames, seconds, clicks,
 * taps and keys, and read components found by scene path through Host.Find.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>J37 languages, J38 the Christmas event, J39 the tools the scenes carry.</summary>
	public class ToolsTests
	{
		/// <summary>
		/// The hook runs after the host starts but before the first frame, so whatever it writes
		/// (the system language, a remote config value) is already set when the scenes load.
		/// </summary>
		static Host StartGame(Action<Host> beforeLoad)
		{
			TestHost.ResetEngine(); // a fresh game process
			Host host = TestHost.Start(TestHost.NewDataPath());
			beforeLoad(host);
			Player.Step(120);
			return host;
		}


		// ---- J37 languages ----------------------------------------------------------------------------------

		[Fact]
		public void J37_DeviceLanguagePicksTheTextsAndTheLogo()
		{
			// The language is set in the hook so that it is in place on the first load. French
			// then selects both the rating question text and the logo sprite.
			using (StartGame(h => Player.SystemLanguage = SystemLanguage.French))
			{
				Player.RunSeconds(1f);
				Assert.Equal("Tu aimes le jeu ?", Host.Find("RateAndReview/Canvas/Rate step 1/Question").GetComponent<Text>().text);
				Assert.Equal("Logo_fr", Host.Find("Intro/GUI/Background/Logo").GetComponent<Image>().sprite.name);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J37_UnlistedLanguagesFallBackToEnglish()
		{
			// Japanese has no entry of its own, so the question and the logo both come out in
			// English.
			using (StartGame(h => Player.SystemLanguage = SystemLanguage.Japanese))
			{
				Player.RunSeconds(1f);
				Assert.Equal("Do you like the game?", Host.Find("RateAndReview/Canvas/Rate step 1/Question").GetComponent<Text>().text);
				Assert.Equal("Logo_en", Host.Find("Intro/GUI/Background/Logo").GetComponent<Image>().sprite.name);
			}
		}

		[Fact]
		public void J37_TitleShowsTheFloorCountInTheLanguageAndTheLoadingLabelTurnsToTapToContinue()
		{
			// This test skips StartGame because it must read the loading label after only 30
			// frames, before the 120 that StartGame would step.
			TestHost.ResetEngine();
			using (TestHost.Start(TestHost.NewDataPath()))
			{
				// The language is set before any frame is stepped, which has the same effect as
				// setting it in StartGame's hook.
				Player.SystemLanguage = SystemLanguage.Italian;
				Player.Step(30);
				// After 30 frames the loading label still shows its loading text, and the floor
				// count already has the number 4 placed in the Italian sentence.
				Assert.Equal("加载中", Host.Find("Intro/GUI/Loading").GetComponent<Text>().text);
				Assert.Equal("4 piani da esplorare", Host.Find("Intro/GUI/FloorCount").GetComponent<Text>().text);
				// After another 2.1 seconds the same label has switched to its tap-to-continue
				// text.
				Player.RunSeconds(2.1f);
				Assert.Equal("点击继续", Host.Find("Intro/GUI/Loading").GetComponent<Text>().text);

				// Calling Translate directly with a language code changes this one label, whatever
				// the device language is.
				Host.Find("Intro/GUI/FloorCount").GetComponent<LocalizedTextReplaceNumber>().Translate("en");
				Assert.Equal("4 floors to explore", Host.Find("Intro/GUI/FloorCount").GetComponent<Text>().text); // the language asked for, the number replaced again
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J38 Christmas ----------------------------------------------------------------------------------

		static GameObject XmasButton() { return Host.Find("Game/App/GUI/Xmas"); }

		[Fact]
		public void J38_ChristmasButtonShowsTheDaysGiftCountWhenTheEventIsOn()
		{
			// The gift count comes from the game's date table. With a count of 0 the button stays
			// hidden and the gift checks are skipped, so the test passes on any day.
			using (StartGame(h => { }))
			{
				// The floor entered as Floor3 is Scenes.Floors[2].
				TestHost.EnterFloor("Floor3");
				XmasEvent xmas = Host.Find("Game/App/XmasEvent").GetComponent<XmasEvent>();
				Assert.True(xmas.m_EventEnabled); // the config arrived
				int gifts = xmas.m_GiftCount; // the game's own date table for today
				Assert.Equal(gifts > 0, XmasButton().activeInHierarchy);
				if (gifts > 0)
				{
					Assert.Equal(gifts.ToString(), XmasButton().transform.Find("Text").GetComponent<Text>().text);
					Player.Click(XmasButton());
					// Seven seconds give the summoned gifts time to arrive. Each gift carries one
					// XmasGiftOpen, so the count of those components must equal the label.
					Player.RunSeconds(7f);
					Assert.Equal(gifts, Scenes.Floors[2].GetComponentsInChildren<XmasGiftOpen>().Length);
				}
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J38_EventOffHidesTheButtonAndGiftsFallThenOpenOnATap()
		{
			// Setting the remote config key to "false" before loading switches the event off.
			using (StartGame(h => h.Promo.RemoteConfig["ActivateXmasEvent"] = "false"))
			{
				TestHost.EnterFloor("Floor3");
				XmasEvent xmas = Host.Find("Game/App/XmasEvent").GetComponent<XmasEvent>();
				Assert.False(xmas.m_EventEnabled);
				Assert.False(XmasButton().activeSelf);

				// On an event day (count 3) the button summons that many gifts from above onto the floor in view.
				xmas.m_GiftCount = 3;
				// ActivateButton shows the button by hand after the count has been forced to 3.
				// This lets the gift path be tested even though the event is off.
				xmas.ActivateButton();
				Player.Click(XmasButton());
				Assert.Equal("4", XmasButton().transform.Find("Text").GetComponent<Text>().text);
				// The button stays disabled after the click, so it cannot summon gifts a second
				// time.
				Assert.False(XmasButton().GetComponent<Button>().interactable);
				Player.RunSeconds(5f);
				XmasGiftOpen[] gifts = Scenes.Floors[2].GetComponentsInChildren<XmasGiftOpen>();
				Assert.Equal(3, gifts.Length);
				Assert.All(gifts, g => Assert.Equal(Scenes.GroundY(2), g.transform.position.y, 1));

				// The tap is placed half a unit above the gift's origin.
				Host.Tap(gifts[0].transform.position + new Vector3(0f, 0.5f, 0f));
				Player.RunSeconds(1f);
				// Unity's == operator reports a destroyed object as null, so this checks that the
				// tapped gift was removed.
				Assert.True(gifts[0] == null);
				// Opening the gift leaves exactly one active direct child named Toy on the floor.
				// The other two gifts are still unopened.
				Assert.Single(Scenes.Floors[2].transform.Cast<Transform>(), t => t.name == "Toy" && t.gameObject.activeSelf);
				Assert.Equal(2, Scenes.Floors[2].GetComponentsInChildren<XmasGiftOpen>().Length);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J39 tools ----------------------------------------------------------------------------------------

		[Fact]
		public void J39_ToolsTheScenesCarryDoTheirPart()
		{
			using (TestHost.StartGame())
			{
				// The measured delta stays near 1/60 s (about 0.0167 s).
				Assert.InRange(Host.Find("Tools/FPS").GetComponent<ShowFPS>().m_DeltaTime, 0.016f, 0.017f);
				Assert.Equal(new[] { "1", "2", "3", "4" }, Host.Find("Tools/Quad").transform.Cast<Transform>().Select(t => t.name));
				// A quad loaded again with its saved markers keeps those four.
				GameObject reloaded = UnityEngine.Object.Instantiate(Host.Find("Tools/Quad"));
				Player.Step();
				Assert.Equal(4, reloaded.GetComponent<CreateCube>().m_GroundVertexes.Count);
				Renderer board = Host.Find("Tools/Sign/Board").GetComponent<SpriteRenderer>();
				// The board's material is checked for its render queue and its _ColorUnder colour.
				Assert.Equal(2002, board.material.renderQueue);
				Assert.Equal(new Color(1f, 0.8f, 0.2f, 1f), board.material.GetColor("_ColorUnder"));
				Assert.False(Host.Find("Tools/Movie").GetComponent<AudioSource>().isPlaying);
				Assert.NotNull(ReferrerManager.m_Instance);
				// GetLocalUTMValue gives an empty string for a key that has no stored value.
				Assert.Equal(string.Empty, ReferrerManager.m_Instance.GetLocalUTMValue("utm_source"));

				// Deactivating Tools/Game writes the exact console line "GameDIs".
				Host.Find("Tools/Game").SetActive(false);
				Assert.Contains("GameDIs", Player.ConsoleLines);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J39_TheBallRollsFromTheArrowKeysAndTheResetButtonReloadsTheScene()
		{
			using (TestHost.StartGame())
			{
				Transform ball = Host.Find("Tools/Ball").transform;
				// Holding the right arrow for one second moves the ball about 5 units along x,
				// while z stays at 0.
				Player.KeyDown(KeyCode.RightArrow);
				Player.RunSeconds(1f);
				Player.KeyUp(KeyCode.RightArrow);
				Player.Step(2);
				Assert.InRange(ball.position.x, 4.5f, 5.5f);
				Assert.Equal(0f, ball.position.z);

				// R reloads the scene. The old ball's transform then compares equal to null, and a
				// new ball stands at the origin.
				Player.PressKey(KeyCode.R);
				Player.Step(2);
				Assert.True(ball == null);
				Assert.Equal(Vector3.zero, Host.Find("Tools/Ball").transform.position);
				Assert.Equal("Game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J39_ContourClosesTheBuildingOutlineOnItsLineRenderer()
		{
			using (TestHost.StartGame())
			{
				PolygonBuilding building = Host.Find("Tools/Building").GetComponent<PolygonBuilding>();
				GameObject go = Host.Find("Tools/Building/Contour");
				LineRendererContours contour = go.GetComponent<LineRendererContours>();
				// The contour needs its vertices set before CreateContours draws them.
				contour.SetVertices(building.m_GroundVertexes);
				contour.CreateContours();
				// It draws on one local-space LineRenderer of width 0.1. The line has five points:
				// the four corners of a 4 by 2 rectangle at z −0.1, with the first corner repeated
				// at the end to close the outline.
				LineRenderer line = Assert.Single(go.GetComponents<LineRenderer>());
				Assert.False(line.useWorldSpace);
				Assert.Equal(0.1f, line.startWidth);
				Assert.Equal(new[] { new Vector3(0f, 0f, -0.1f), new Vector3(4f, 0f, -0.1f), new Vector3(4f, 2f, -0.1f), new Vector3(0f, 2f, -0.1f), new Vector3(0f, 0f, -0.1f) },
					Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
				contour.ClearPoints();
				Assert.Equal(0, line.positionCount);

				// The building's own call puts a new contour with a line of its own on a child.
				building.CreateContour(building.m_GroundVertexes);
				// The contour that CreateContour adds is the building's last child, and its line
				// has the same five points.
				LineRenderer added = building.transform.GetChild(building.transform.childCount - 1).GetComponent<LineRenderer>();
				Assert.Equal(5, added.positionCount);

				// Rounding the corners again draws the twelve new points alone; a mesh goes on the filter already there.
				building.CreateRoundCorners();
				building.CreateRoundCorners();
				Assert.Equal(12, building.m_RoundedGroundVertexes.Count);
				// A MeshFilter is added first because CreateMesh writes its mesh into the filter
				// that is already there. The mesh built from the four corners has 6 vertices.
				building.gameObject.AddComponent<MeshFilter>();
				building.CreateMesh(building.m_GroundVertexes);
				Assert.Equal(6, building.GetComponent<MeshFilter>().sharedMesh.vertexCount);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
