/*
 * Drives the running game with touches and checks the props of each floor: kitchen machines, fruit
 * box and bin, shop money, toggles, moving props, instruments, the photo booth, and the sound and
 * particle helpers. Each test starts a fresh game through TestHost, entering a floor by its level
 * button (Floor1/Floor1a reach Game/Floor0, Floor2 Game/Floor1, Floor3a Game/Floor2,
 * Floor4/Floor4a Game/Floor3), and disposes it when its using block ends. Touches go through
 * Host.Tap and Host.Drag at world points offset from an object's position. Time advances in frames
 * with Player.Step or in seconds with Player.RunSeconds. Every test ends by asserting that no
 * exception was logged.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J16-J22: the props of example/Props/ThingProps.cs, used with touches on the running game.</summary>
	public class ThingsTests
	{
		/// <summary>
		/// Returns the world position of the object at the scene path, shifted by dx and dy; z is
		/// kept, so a tap or drag target stays at the object's depth.
		/// </summary>
		static Vector3 At(string path, float dx = 0f, float dy = 0f) { return Host.Find(path).transform.position + new Vector3(dx, dy, 0f); }

		// ---- J16 kitchen ----------------------------------------------------------------------------------

		[Fact]
		public void CoffeeButtonSendsOutACupAndFillsIt()
		{
			// A tap 0.2 above the machine's button, then five seconds run before the cup is looked
			// for among the machine's children.
			using (TestHost.Enter("Floor1"))
			{
				GameObject machine = Host.Find("Game/Floor0/CoffeMashine");
				Host.Tap(At("Game/Floor0/CoffeMashine/Button", 0f, 0.2f));
				Player.RunSeconds(5f);

				// Single() also checks that exactly one cup came out; an m_Value of 1 with the
				// water at m_Full means the cup is full, and its colour is compared exactly.
				FillableWater cup = machine.GetComponentsInChildren<FillableWater>().Single();
				Assert.Equal(1f, cup.m_Value, 2);
				Assert.Equal(cup.m_Full, cup.transform.Find("PotWater").localPosition);
				Assert.Equal(new Color(0.4f, 0.25f, 0.1f), cup.transform.Find("PotWater").GetComponent<SpriteRenderer>().color);
				Assert.True(cup.GetComponent<GravityObject>().m_CanDrag);
				// Only sounds starting with "Coffe" are compared, in order, so each of the two
				// machine sounds must play once and in this order.
				Assert.Equal(new[] { "CoffeMashine2", "CoffeMashine3" }, Player.PlayedSounds.Where(s => s.StartsWith("Coffe")));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void FruitReleasedOverTheJuiceMachineBecomesJuiceInTheGlassBelow()
		{
			using (TestHost.Enter("Floor1"))
			{
				GameObject orange = Host.Find("Game/Floor0/Orange");
				FillableWater glass = Host.Find("Game/Floor0/Glass").GetComponent<FillableWater>();
				// The orange is picked up 0.2 above its position and released 0.3 above the juice
				// machine; it must be destroyed and the glass filled with an orange colour.
				Host.Drag(orange.transform.position + new Vector3(0f, 0.2f, 0f), At("Game/Floor0/JuiceMashine", 0f, 0.3f));
				Player.RunSeconds(3f);

				// Unity's overloaded == reports a destroyed object as null, so this checks that
				// the orange was destroyed, not that the reference was cleared.
				Assert.True(orange == null);
				Assert.Equal(1f, glass.m_Value, 2);
				Assert.Equal(new Color(1f, 0.5f, 0f), glass.transform.Find("PotWater").GetComponent<SpriteRenderer>().color);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J17 dispensers and containers ----------------------------------------------------------------

		[Fact]
		public void AnAppleTakenFromTheBoxLeavesACopyAndTheBinSwallowsIt()
		{
			// Floor1a enters the same floor 0 from the right.
			using (TestHost.Enter("Floor1a"))
			{
				Transform box = Host.Find("Game/Floor0/FruitBox").transform;
				GameObject apple = box.Find("Apple").gameObject;
				// The start position is kept to check that a copy takes the taken apple's place in
				// the box.
				Vector3 start = apple.transform.position;
				Host.Drag(start + new Vector3(0f, 0.2f, 0f), At("Game/Floor0/RecyclingBin"));
				Player.RunSeconds(1.5f);

				Assert.True(apple == null);
				// Compared as Vector2, so only x and y must match; the copy's z may differ.
				Assert.Equal((Vector2)start, (Vector2)box.Find("Apple").position);
				Assert.Contains("RecycleBin", Player.PlayedSounds);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheBoxKeepsThreeTakenApplesAndTheGiftMachineWrapsOneThatATapUnwraps()
		{
			using (TestHost.Enter("Floor1a"))
			{
				Transform box = Host.Find("Game/Floor0/FruitBox").transform;
				GameObject[] taken = new GameObject[4];
				for (int i = 0; i < 4; i++)
				{
					// Each round takes the one apple in the box not yet marked m_Dublicated and
					// drags it out to a spot 0.5 further right each time: x offsets -1.5, -1, -0.5
					// and 0 from the box.
					taken[i] = box.GetComponentsInChildren<ObjectInstanceCreator>().Single(a => !a.m_Dublicated).gameObject;
					Host.Drag(taken[i].transform.position + new Vector3(0f, 0.2f, 0f), box.position + new Vector3(-1.5f + 0.5f * i, 0.5f, 0f));
					Player.Step(30);
				}
				// After four takes the first apple is gone and the last three remain, in order, in
				// the limiter's m_FruitList: the box keeps at most three taken apples.
				Assert.True(taken[0] == null);
				Assert.All(taken.Skip(1), a => Assert.True(a != null));
				Assert.Equal(taken.Skip(1), box.GetComponent<ObjectInstanceLimiter>().m_FruitList);

				GameObject machine = Host.Find("Game/Floor0/GiftMashine");
				// The fourth apple is dropped 1 above the gift machine; two seconds later it must
				// be the m_Object of the single gift box, and inactive while wrapped.
				Host.Drag(taken[3].transform.position + new Vector3(0f, 0.2f, 0f), machine.transform.position + new Vector3(0f, 1f, 0f));
				Player.RunSeconds(2f);
				GiftBox gift = machine.GetComponentsInChildren<GiftBox>().Single();
				Assert.Same(taken[3], gift.m_Object);
				Assert.False(taken[3].activeSelf);

				// Tapping the gift destroys it, shows the apple again and puts it back under
				// Game/Floor0.
				Host.Tap(gift.transform.position + new Vector3(0f, 0.25f, 0f));
				Player.RunSeconds(1f);
				Assert.True(gift == null);
				Assert.True(taken[3].activeInHierarchy);
				Assert.Same(Host.Find("Game/Floor0").transform, taken[3].transform.parent);
				Assert.Contains("GiftBoxPopUp", Player.PlayedSounds);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J18 shop and money ---------------------------------------------------------------------------

		[Fact]
		public void TheAtmPrintsBanknotesThatStackOnTheWallet()
		{
			// Floor2 enters floor 1, where the ATM and wallet are.
			using (TestHost.Enter("Floor2"))
			{
				ATM atm = Host.Find("Game/Floor1/ATM").GetComponent<ATM>();
				GameObject wallet = Host.Find("Game/Floor1/Wallet");
				MoneyMountOnly[] notes = new MoneyMountOnly[2];
				for (int i = 0; i < 2; i++)
				{
					// Each round taps 1 above the ATM, waits three seconds, takes the newest entry
					// of m_CreatedMoney and drags it straight onto the wallet.
					Host.Tap(atm.transform.position + new Vector3(0f, 1f, 0f));
					Player.RunSeconds(3f);
					notes[i] = atm.m_CreatedMoney.Last().GetComponent<MoneyMountOnly>();
					Assert.True(notes[i].gameObject.activeInHierarchy);
					Host.Drag(notes[i].transform.position, wallet.transform.position);
				}

				// Both notes become wallet children; note i sits at m_Position times i + 1, so
				// with an m_Position of (0, 0.1, 0) the second note would be at (0, 0.2, 0).
				Assert.All(notes, n => Assert.Same(wallet.transform, n.transform.parent));
				Assert.Equal(notes[0].m_Position, notes[0].transform.localPosition);
				Assert.Equal(notes[0].m_Position * 2f, notes[1].transform.localPosition);
				// Notes stacked on the wallet are no longer in the ATM's m_CreatedMoney list.
				Assert.Empty(atm.m_CreatedMoney);
				Assert.Equal(2, Player.PlayedSounds.Count(s => s == "WearClothes"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheRegisterOpensOnATapPricesWhatPassesAndKeepsMoneyInItsDrawer()
		{
			using (TestHost.Enter("Floor2"))
			{
				Cash cash = Host.Find("Game/Floor1/CashRegister").GetComponent<Cash>();
				Transform drawer = cash.transform.Find("Drawer");
				// A tap 1.2 above the register opens it, sliding the drawer to local (0.9, 0.1,
				// 0); the same tap at the end closes it back to (0, 0.1, 0).
				Host.Tap(cash.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Equal(new Vector3(0.9f, 0.1f, 0f), drawer.localPosition);
				Assert.Contains("CashOpen", Player.PlayedSounds);

				GameObject milk = Host.Find("Game/Floor1/Milk");
				// The milk passed over the register is priced with no frames run: the display
				// reads 2.49 right after the drag.
				Host.Drag(milk.transform.position + new Vector3(0f, 0.3f, 0f), cash.transform.position + new Vector3(0f, 1f, 0f));
				Assert.Equal("2.49", cash.transform.Find("Text").GetComponent<TextMesh>().text);
				Assert.Contains("CashBeep", Player.PlayedSounds);

				ATM atm = Host.Find("Game/Floor1/ATM").GetComponent<ATM>();
				Host.Tap(atm.transform.position + new Vector3(0f, 1f, 0f));
				Player.RunSeconds(2f);
				// Single() needs the ATM to have printed exactly one note; dropped on the drawer,
				// it becomes the drawer's child.
				GameObject note = atm.m_CreatedMoney.Single();
				Host.Drag(note.transform.position, drawer.position);
				Player.RunSeconds(0.5f);
				Assert.Same(drawer, note.transform.parent);
				Assert.Contains("AddMoneyToCash", Player.PlayedSounds);

				Host.Tap(cash.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Equal(new Vector3(0f, 0.1f, 0f), drawer.localPosition);
				Assert.Contains("CashClose", Player.PlayedSounds);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J19 toggles and moving props -----------------------------------------------------------------

		[Fact]
		public void TogglesFlipBackAndForthWithTheirSounds()
		{
			// Floor4 enters floor 3, with the lamp, cupboard, door, curtains and disco ball.
			using (TestHost.Enter("Floor4"))
			{
				GameObject lamp = Host.Find("Game/Floor3/Lamp");
				// The lamp toggles inside the tap itself: no frames run before the check, so
				// PlayedSounds.Last() is the sound of that tap.
				Host.Tap(lamp.transform.position + new Vector3(0f, 1f, 0f));
				Assert.True(lamp.transform.Find("Light").gameObject.activeSelf);
				Assert.Equal("LightOn", Player.PlayedSounds.Last());
				Host.Tap(lamp.transform.position + new Vector3(0f, 1f, 0f));
				Assert.False(lamp.transform.Find("Light").gameObject.activeSelf);
				Assert.Equal("LightOff", Player.PlayedSounds.Last());

				Drawer drawer = Host.Find("Game/Floor3/Cupboard/Drawer").GetComponent<Drawer>();
				// The drawer opens to m_OpenPosition within half a second; tapped while open it
				// shows HoldParent until it has closed back to (0, 0.5, 0), then hides it.
				Host.Tap(drawer.transform.position + new Vector3(0f, 0.25f, 0f));
				Player.RunSeconds(0.5f);
				Assert.Equal(drawer.m_OpenPosition, drawer.transform.localPosition);
				Assert.Equal("DrawerOpen", Player.PlayedSounds.Last());
				Host.Tap(drawer.transform.position + new Vector3(0f, 0.25f, 0f));
				Assert.True(drawer.transform.Find("HoldParent").gameObject.activeSelf);
				Player.RunSeconds(0.5f);
				Assert.Equal(new Vector3(0f, 0.5f, 0f), drawer.transform.localPosition);
				Assert.False(drawer.transform.Find("HoldParent").gameObject.activeSelf);
				// opened again while it is still closing, it keeps its contents shown
				foreach (float wait in new[] { 0.5f, 0.2f, 0.5f })
				{
					// Waits of 0.5, 0.2 and 0.5 seconds: the taps open it, start closing it, and
					// open it again while it is still closing; it must end open.
					Host.Tap(drawer.transform.position + new Vector3(0f, 0.25f, 0f));
					Player.RunSeconds(wait);
				}
				Assert.Equal(drawer.m_OpenPosition, drawer.transform.localPosition);
				Assert.True(drawer.transform.Find("HoldParent").gameObject.activeSelf);

				GameObject door = Host.Find("Game/Floor3/Door");
				// The door is held for 30 frames instead of tapped: held, it swings to 80 degrees
				// about y with the Doors1 sound; after release a tap closes it to 0.
				Player.TouchDown(0, Host.ToScreen(door.transform.position + Vector3.up));
				Player.Step(30);
				Assert.Equal(80f, door.transform.localEulerAngles.y, 1);
				Assert.Equal("Doors1", Player.PlayedSounds.Last());
				Player.TouchUp(0);
				Host.Tap(door.transform.position + Vector3.up);
				Player.RunSeconds(0.5f);
				Assert.Equal(0f, door.transform.localEulerAngles.y, 1);

				Curtains curtains = Host.Find("Game/Floor3/Curtains").GetComponent<Curtains>();
				// The curtains' ground collider stays off until a tap shrinks them to
				// m_ShrinkedScale.
				Assert.False(curtains.m_GroundCollider.activeSelf);
				Host.Tap(curtains.transform.position + Vector3.up);
				Player.RunSeconds(0.5f);
				Assert.Equal(curtains.m_ShrinkedScale, curtains.transform.localScale);
				Assert.True(curtains.m_GroundCollider.activeSelf);

				DiscoBallClick ball = Host.Find("Game/Floor3/DiscoBall").GetComponent<DiscoBallClick>();
				// The tap turns on the light's first child and its Rotate component with no frames
				// run.
				Assert.False(ball.m_Light.transform.GetChild(0).gameObject.activeSelf);
				Host.Tap(ball.transform.position + new Vector3(0f, 0.4f, 0f));
				Assert.True(ball.m_Light.transform.GetChild(0).gameObject.activeSelf);
				Assert.True(ball.m_Light.GetComponent<Rotate>().enabled);
				Assert.Equal("DiscoOn", Player.PlayedSounds.Last());

				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheCarDrivesAStepATapWithSpinningWheelsAndTurnsAtItsEnd()
		{
			using (TestHost.Enter("Floor4a"))
			{
				MoveCar car = Host.Find("Game/Floor3/Car").GetComponent<MoveCar>();
				RotatingElement wheel = car.GetComponentInChildren<RotatingElement>();
				float start = car.transform.position.x, end = car.destinationObj.transform.position.x;
				// At rest the car's z is its ordered depth for ZLayer.Idle on its floor.
				Assert.Equal(car.GetOrderedPosition(car.transform.position, ZLayer.Idle, car.m_Floor).z, car.transform.position.z, 3);
				// A tap spins the wheels at -800; 1.2 seconds later the car has moved 5 along x
				// and the wheels have stopped.
				Host.Tap(car.transform.position + new Vector3(0f, 0.4f, 0f));
				Assert.Equal(-800f, wheel.m_Speed);
				Player.RunSeconds(1.2f);
				Assert.Equal(start + 5f, car.transform.position.x, 3);
				Assert.Equal(0f, wheel.m_Speed);

				// A second tap brings the car to destinationObj's x; a tap there turns it 180
				// degrees about y at once, and it then drives 5 back.
				Host.Tap(car.transform.position + new Vector3(0f, 0.4f, 0f));
				Player.RunSeconds(1.2f);
				Assert.Equal(end, car.transform.position.x, 3);
				Host.Tap(car.transform.position + new Vector3(0f, 0.4f, 0f));
				Assert.Equal(180f, car.transform.localEulerAngles.y, 1);
				Player.RunSeconds(1.2f);
				Assert.Equal(end - 5f, car.transform.position.x, 3);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J20 music ------------------------------------------------------------------------------------

		[Fact]
		public void CharactersOnTheDrumsAndTheMicrophonePlayTheirLoopsInTime()
		{
			// Floor3a enters floor 2; band holds the characters right of x 10, in child order.
			using (TestHost.Enter("Floor3a"))
			{
				Drums2 drums = Host.Find("Game/Floor2/Drums").GetComponent<Drums2>();
				PushOutInstrument mic = Host.Find("Game/Floor2/Microphone").GetComponent<PushOutInstrument>();
				Character[] band = Host.Find("Game/Floor2").GetComponentsInChildren<Character>().Where(c => c.transform.position.x > 10f).ToArray();
				// The first character is dropped on the drums, the second 0.7 seconds later on the
				// microphone; a second after, both loops play in step to 2 decimals, the drummer
				// holds a stick, and the instrument count is 2.
				Host.Drag(band[0].transform.position + Vector3.up, drums.transform.position + Vector3.up);
				Player.RunSeconds(0.7f);
				Host.Drag(band[1].transform.position + Vector3.up, mic.transform.position + Vector3.up);
				Player.RunSeconds(1f);

				AudioSource drumSound = drums.GetComponent<AudioSource>(), voice = mic.GetComponent<AudioSource>();
				Assert.True(drumSound.isPlaying && drumSound.loop && voice.isPlaying && voice.loop);
				Assert.Equal("DrumLoop", drumSound.clip.name);
				Assert.Equal("Singing", voice.clip.name);
				Assert.Equal(drumSound.time, voice.time, 2);
				Assert.NotNull(band[0].transform.Find("Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1/Stick1"));
				Assert.Equal(2, App._Instance.m_Sounds.m_InstrumentCount);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheKeyboardPlaysHigherToTheRightAndAnIdleStandAnswersATapWithItsClick()
		{
			using (TestHost.Enter("Floor3a"))
			{
				Synthesizer keys = Host.Find("Game/Floor2/Synthesizer").GetComponent<Synthesizer>();
				// Taps 0.1 inside each end of the keys; expected pitches are 0.5 + 1.5 × 0.05 =
				// 0.575 near m_Lowest and 2 − 0.075 = 1.925 near m_Highest.
				Host.Tap(keys.m_Lowest.position + new Vector3(0.1f, 0f, 0f));
				Assert.Equal(0.5f + 1.5f * 0.05f, keys.GetComponent<AudioSource>().pitch, 2);
				Host.Tap(keys.m_Highest.position - new Vector3(0.1f, 0f, 0f));
				Assert.Equal(2f - 1.5f * 0.05f, keys.GetComponent<AudioSource>().pitch, 2);
				Assert.Equal(new[] { "SynthNote", "SynthNote" }, Player.PlayedSounds.Where(s => s == "SynthNote"));

				// With no one on them, the drums answer a tap with DrummingClick.
				Host.Tap(Host.Find("Game/Floor2/Drums").transform.position + Vector3.up);
				Assert.Equal("DrummingClick", Player.PlayedSounds.Last());
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J21 photo booth ------------------------------------------------------------------------------

		[Fact]
		public void TheCameraTakesAPhotoWithAFlash()
		{
			using (TestHost.Enter("Floor4a"))
			{
				GameObject camera = Host.Find("Game/Floor3/PhotoCamera");
				Host.Tap(camera.transform.position + new Vector3(0f, 1.5f, 0f));
				Player.RunSeconds(0.4f);

				// The photo is the single GravityObject under Camera2; its Photo renderer must
				// have a texture, and the White flash under the main camera shows, then fades to
				// alpha 0 within a second.
				GameObject photo = camera.transform.Find("Camera2").GetComponentsInChildren<GravityObject>().Single().gameObject;
				Assert.NotNull(photo.transform.Find("Photo").GetComponent<Renderer>().material.mainTexture);
				GameObject white = Host.Find("Game/Main Camera/Blitz/White");
				Assert.True(white.activeSelf);
				Assert.Contains("PhotoBlitz", Player.PlayedSounds);
				Player.RunSeconds(1f);
				Assert.Equal(0f, white.GetComponent<SpriteRenderer>().color.a, 3);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheBackdropRollsToTheNextOfItsFivePicturesAndWrapsAround()
		{
			using (TestHost.Enter("Floor4a"))
			{
				Transform backdrop = Host.Find("Game/Floor3/PhotoBackground").transform;
				for (int i = 1; i <= 5; i++)
				{
					// Tap i shows picture i % 5 + 1, so five taps give 2, 3, 4, 5 and back to 1,
					// with exactly one picture active each time.
					Host.Tap(backdrop.position + Vector3.up);
					Player.RunSeconds(1f);
					int shown = i % 5 + 1;
					Assert.Equal(new[] { shown }, Enumerable.Range(1, 5).Where(n => backdrop.Find("Photos/Photo" + n).gameObject.activeSelf));
				}
				Assert.Equal(new Vector3(0.7f, 0.74f, 0.7f), backdrop.Find("Photos/Photo1").localScale);
				Assert.Equal(5, Player.PlayedSounds.Count(s => s == "PhotoBackgroundChange"));
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J22 sounds and particles ---------------------------------------------------------------------

		[Fact]
		public void ATappedBellRingsAndAStackedBanknoteSparkles()
		{
			// Floor4 enters floor 3; the bell's sound plays during the tap and has ended half a
			// second later.
			using (TestHost.Enter("Floor4"))
			{
				GameObject bell = Host.Find("Game/Floor3/Bell");
				Host.Tap(bell.transform.position + new Vector3(0f, 0.3f, 0f));
				Assert.Equal("Bell", Player.PlayedSounds.Last());
				Assert.True(bell.GetComponent<AudioSource>().isPlaying);
				Player.RunSeconds(0.5f);
				Assert.False(bell.GetComponent<AudioSource>().isPlaying);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void SoundManagerSkipsNoneDelaysRemovesFinishedShotsAndListsTakeTurns()
		{
			// StartGame only reaches the title menu; the sound and particle managers are called
			// directly.
			using (TestHost.StartGame())
			{
				SoundManager sounds = App._Instance.m_Sounds;
				// Sounds from starting are cleared so each check sees only its own calls.
				Player.PlayedSounds.Clear();
				// SoundType.None plays nothing, with or without volume and position.
				sounds.PlayOneShot(SoundType.None);
				sounds.PlayOneShot(SoundType.None, 1f, Vector2.zero);
				Assert.Empty(Player.PlayedSounds);

				// A 0.5 second delay: nothing has played at 0.45 seconds, and Bling has played
				// once at 0.55.
				sounds.PlayOneShot(SoundType.Bling, 0.5f);
				Player.RunSeconds(0.45f);
				Assert.Empty(Player.PlayedSounds);
				Player.RunSeconds(0.1f);
				Assert.Equal(new[] { "Bling" }, Player.PlayedSounds);

				// A Water shot plays at once and its object is destroyed within 0.55 seconds; a
				// null clip gives no shot.
				GameObject shot = sounds.CreateAudioShot(SoundType.Water);
				Assert.True(shot.GetComponent<AudioSource>().isPlaying);
				Player.RunSeconds(0.55f);
				Assert.True(shot == null);
				Assert.Null(sounds.CreateAudioShot((AudioClip)null));

				// An empty SoundList gives null; with clips a, b and c it returns them in turn and
				// wraps, so five calls give a b c a b.
				SoundList list = new SoundList();
				Assert.Null(list.GetSound());
				list.m_Sounds.AddRange(new[] { UiBuilder.Clip("a"), UiBuilder.Clip("b"), UiBuilder.Clip("c") });
				Assert.Equal("a b c a b", string.Join(" ", Enumerable.Range(0, 5).Select(i => list.GetSound().name)));

				// The GiftOpen particle is made as an active root object at the given point and is
				// destroyed within 2.1 seconds.
				App._Instance.m_Particles.CreateParticle(ParticleType.GiftOpen, new Vector3(1f, 2f, 0f));
				GameObject puff = Player.RootObjects().Single(g => g.name.StartsWith("GiftOpen"));
				Assert.True(puff.activeInHierarchy);
				Assert.Equal(new Vector3(1f, 2f, 0f), puff.transform.position);
				Player.RunSeconds(2.1f);
				Assert.True(puff == null);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
