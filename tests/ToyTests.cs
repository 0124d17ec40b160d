/*
 * Plays the props on the game's floors with simulated touches and checks how they move, change
 * parent, sound, animate and hide. Each test enters a named floor through TestHost.Enter and finds
 * props under Game/Floor<n> through F. The number given to F is not the number in the name passed
 * to Enter: entering Floor4 finds props with F(3). Touches aim a little above a prop's origin
 * through Up. Time passes by frames or seconds, and results are read off transforms, audio
 * sources, animators and the list of played sounds. Each test ends by asserting that no exception
 * was logged.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J18-J19: the props of example/Props/ToyProps.cs, used with touches on the running game.</summary>
	public class ToyTests
	{
		/// <summary>
		/// Builds the path Game/Floor&lt;floor&gt;/&lt;name&gt;. The same index also selects
		/// Scenes.Floors and Scenes.GroundY.
		/// </summary>
		static GameObject F(int floor, string name) { return Host.Find("Game/Floor" + floor + "/" + name); }
		/// <summary>
		/// Returns the object's position raised by dy, which is 0.2 units unless given.
		/// </summary>
		static Vector3 Up(GameObject g, float dy = 0.2f) { return g.transform.position + new Vector3(0f, dy, 0f); }

		// ---- J18 shop and money ---------------------------------------------------------------------------

		[Fact]
		public void TheBagsHandleStaysUpInAShoppersHandsAndDropsWhenPutDown()
		{
			using (TestHost.Enter("Floor2a"))
			{
				GameObject bag = F(1, "ShopBag");
				Transform handle = bag.transform.Find("ShopBagHolder");
				// Dropping the bag one unit to the left, away from anyone, leaves the handle at 0
				// degrees.
				Host.Drag(Up(bag), Up(bag) + new Vector3(-1f, 0f, 0f));
				Player.RunSeconds(1f);
				Assert.Equal(0f, handle.localEulerAngles.z, 0);

				Transform hand = F(1, "Shopper").GetComponentsInChildren<CharacterTriggerHand>().First().transform;
				// Dropping the bag on the first hand trigger under the shopper makes that hand its
				// parent and turns the handle to 90 degrees.
				Host.Drag(Up(bag), hand.position);
				Player.RunSeconds(1f);
				Assert.Same(hand, bag.transform.parent);
				Assert.Equal(90f, handle.localEulerAngles.z, 0);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ThingsLeftOnTheBeltSlideLeftWithASoundButNotWhileHeld()
		{
			using (TestHost.Enter("Floor2a"))
			{
				GameObject cereal = F(1, "Cereal");
				TriggerDrag belt = F(1, "Belt").GetComponent<TriggerDrag>();
				// The cereal is dropped 0.3 units above the belt. After one second it is one unit
				// further left, so it moves at about one unit per second, and the CashSlide sound
				// has played.
				Host.Drag(Up(cereal), Up(belt.gameObject, 0.3f));
				float x = cereal.transform.position.x;
				Player.RunSeconds(1f);
				Assert.Equal(x - 1f, cereal.transform.position.x, 1);
				Assert.Contains("CashSlide", Player.PlayedSounds);

				// While a touch holds the cereal, x does not change between frame 30 and frame 60,
				// to two decimals.
				Player.TouchDown(0, Host.ToScreen(Up(cereal)));
				Player.Step(30);
				x = cereal.transform.position.x;
				Player.Step(30);
				Assert.Equal(x, cereal.transform.position.x, 2);
				Player.TouchUp(0);
				// Four seconds after release the belt's list of dragged objects is empty, and the
				// cereal has stopped between x 3.5 and 4.5.
				Player.RunSeconds(4f);
				Assert.Empty(belt.m_DraggingObjects);
				Assert.InRange(cereal.transform.position.x, 3.5f, 4.5f);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J19 toggles and moving props -----------------------------------------------------------------

		[Fact]
		public void TheBroomSwishesWhileMovedAndFadesTheLitterItPassesUntilItIsGone()
		{
			using (TestHost.Enter("Floor2a"))
			{
				GameObject broom = F(1, "Broom"), litter = F(1, "Fallen");
				AudioSource swish = broom.GetComponent<AudioSource>();
				// Point a is 0.3 units above the broom, and point b is 2.5 units to its right.
				Vector3 a = Up(broom, 0.3f), b = a + new Vector3(2.5f, 0f, 0f);
				Player.TouchDown(0, Host.ToScreen(a));
				Player.Step(2);
				// One pass from a to b moves the touch in ten equal steps, one frame each. After
				// it the swish is playing above volume 0.1 and the litter's alpha is 0.8.
				for (int i = 1; i <= 10; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(a, b, i / 10f))); Player.Step(); }
				Assert.True(swish.isPlaying);
				Assert.True(swish.volume > 0.1f);
				Assert.Equal(0.8f, litter.GetComponent<SpriteRenderer>().color.a, 2);
				// Five more passes follow, alternating direction: even n runs from b to a and odd
				// n from a to b. By release the litter has been destroyed, and the swish stops
				// within two frames.
				for (int n = 0; n < 5; n++)
					for (int i = 1; i <= 10; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(n % 2 == 0 ? b : a, n % 2 == 0 ? a : b, i / 10f))); Player.Step(); }
				Player.TouchUp(0);
				Player.Step(2);
				Assert.True(litter == null);
				Assert.False(swish.isPlaying);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ThePuckTurnsOverWhereItLandsButNotOnTheIceAndAPressStandsItUp()
		{
			using (TestHost.Enter("Floor2"))
			{
				GameObject puck = F(1, "Puck");
				// The puck is lifted 1.5 units and moved 1.5 units left, then let go there. After
				// 1.5 seconds it has landed lying at 90 degrees.
				Host.Drag(Up(puck, 0.1f), Up(puck, 1.5f) + new Vector3(-1.5f, 0f, 0f));
				Player.RunSeconds(1.5f);
				Assert.Equal(90f, puck.transform.eulerAngles.z, 1);

				// A press just left of and above its origin stands the puck back at 0 degrees
				// within two frames.
				Player.TouchDown(0, Host.ToScreen(puck.transform.position + new Vector3(-0.1f, 0.05f, 0f)));
				Player.Step(2);
				Assert.Equal(0f, puck.transform.eulerAngles.z, 1);
				// Each of the ten moves goes to the same point, 1.5 units above the ice. After
				// release the puck keeps 0 degrees and rests 0.1 above floor 1's ground.
				for (int i = 1; i <= 10; i++) { Player.TouchMove(0, Host.ToScreen(F(1, "Ice").transform.position + new Vector3(0f, 1.5f, 0f))); Player.Step(); }
				Player.TouchUp(0);
				Player.RunSeconds(1.5f);
				Assert.Equal(0f, puck.transform.eulerAngles.z, 1);
				Assert.Equal(Scenes.GroundY(1) + 0.1f, puck.transform.position.y, 2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void DecorationsTurnGrowScrollAndBackgroundCarsDriveByNowAndThen()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Transform d = F(1, "Decorations").transform;
				float fan = d.Find("Fan").eulerAngles.z, wheel = d.Find("Wheel").eulerAngles.z;
				Vector2 offset = d.Find("Screen").GetComponent<Renderer>().material.mainTextureOffset;
				Player.RunSeconds(0.5f);
				// Over 0.5 s the fan turns 45 degrees and the wheel 270 degrees, that is 90 and
				// 540 degrees per second. The screen texture scrolls 0.2, wrapped at 1. The %
				// keeps each expected value in range.
				Assert.Equal((fan + 45f) % 360f, d.Find("Fan").eulerAngles.z, 0);
				Assert.Equal((wheel + 270f) % 360f, d.Find("Wheel").eulerAngles.z, 0);
				Assert.Equal((offset.x + 0.2f) % 1f, d.Find("Screen").GetComponent<Renderer>().material.mainTextureOffset.x, 1);
				Assert.InRange(d.Find("Poster").localScale.x, 0.01f, 0.06f);
				Player.RunSeconds(5f);
				// By 5.5 seconds the growing sign has reached a scale of exactly 1.5.
				Assert.Equal(Vector3.one * 1.5f, d.Find("GrowingSign").localScale);

				Transform road = F(1, "BackgroundRoad").transform;
				Transform car = null;
				// The lambda stores the first active car that is more than one unit left of
				// Destination into car, and waits up to 600 frames for one.
				Assert.True(Player.StepUntil(() => (car = road.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf && c.position.x < road.Find("Destination").position.x - 1f)) != null, 600));
				// The car must reach Destination exactly within 200 frames. It is still shown 1.9
				// s after arriving and is hidden by 2.1 s.
				Assert.True(Player.StepUntil(() => car.position == road.Find("Destination").position, 200));
				Player.RunSeconds(1.9f);
				Assert.True(car.gameObject.activeSelf);
				Player.RunSeconds(0.2f);
				Assert.False(car.gameObject.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheVansBackDoorsOpenOnATapAndShutOnAPressOnThem()
		{
			using (TestHost.Enter("Floor4"))
			{
				GameObject van = F(3, "Van");
				Transform doors = van.transform.Find("BackDoors");
				// A tap 0.4 units above the van enables the collider within 0.5 s, swings the
				// doors to within 0.1 degrees of −179 degrees about x, and sets the VanOpen clip.
				Host.Tap(Up(van, 0.4f));
				Player.RunSeconds(0.5f);
				Assert.True(van.transform.Find("Collider").GetComponent<Collider2D>().enabled);
				Assert.InRange(Quaternion.Angle(Quaternion.Euler(-179f, 0f, 0f), doors.localRotation), 0f, 0.1f);
				Assert.Equal("VanOpen", van.GetComponent<AudioSource>().clip.name);

				// open, the doors hang down from their hinge
				Player.TouchDown(0, Host.ToScreen(Up(doors.gameObject, -0.4f)));
				// Thirty frames after the press the collider is off, the doors are back at
				// identity and the VanClose clip is playing.
				Player.Step(30);
				Assert.False(van.transform.Find("Collider").GetComponent<Collider2D>().enabled);
				Assert.Equal(Quaternion.identity, doors.localRotation);
				Assert.Equal("VanClose", van.GetComponent<AudioSource>().clip.name);
				Assert.True(van.GetComponent<AudioSource>().isPlaying);
				Player.TouchUp(0);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ClickToysLightShowBounceAndSoundAndComeBack()
		{
			using (TestHost.Enter("Floor4"))
			{
				SpriteRenderer sign = F(3, "Sign").GetComponent<SpriteRenderer>();
				// The clicked sprite appears at once on a tap. Taps at 0 and 0.6 s, with checks at
				// 1.2 and 1.7 s, bound when the sign goes back to Blank.
				Host.Tap(Up(sign.gameObject, 0.4f));
				Assert.Same(sign.GetComponent<SwitchSpriteOnClick>().m_ClickedSprite, sign.sprite);
				Player.RunSeconds(0.6f);
				Host.Tap(Up(sign.gameObject, 0.4f));
				Player.RunSeconds(0.6f);
				Assert.Same(sign.GetComponent<SwitchSpriteOnClick>().m_ClickedSprite, sign.sprite);
				Player.RunSeconds(0.5f);
				Assert.Same(UiBuilder.Blank, sign.sprite);

				GameObject button = F(3, "StarButton"), star = button.transform.Find("Star").gameObject;
				// Running the loop twice shows the star can be replayed. It appears at once at
				// scale 0.5 or less, reaches full scale at 0.5 s, and is hidden by 1.1 s.
				for (int n = 0; n < 2; n++)
				{
					Host.Tap(Up(button, 0.3f));
					Assert.True(star.activeSelf);
					Assert.InRange(star.transform.localScale.x, 0f, 0.5f);
					Player.RunSeconds(0.5f);
					Assert.Equal(Vector3.one, star.transform.localScale);
					Player.RunSeconds(0.6f);
					Assert.False(star.activeSelf);
				}

				GameObject spring = F(3, "Spring");
				for (int n = 0; n < 2; n++)
				{
					// Each tap squashes the spring's y scale to between 0.5 and 0.8, and it is
					// back to one after 0.5 s.
					Host.Tap(Up(spring, 0.4f));
					Assert.InRange(spring.transform.localScale.y, 0.5f, 0.8f);
					Player.RunSeconds(0.5f);
					Assert.Equal(Vector3.one, spring.transform.localScale);
				}

				GameObject horn = F(3, "Horn");
				// The horn plays while the touch is held down.
				Player.TouchDown(0, Host.ToScreen(Up(horn, 0.3f)));
				Player.Step(2);
				Assert.True(horn.GetComponent<AudioSource>().isPlaying);
				Player.TouchUp(0);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheExtinguisherSpraysWhileHeldAndGoesBackWhenLetGoInItsHolder()
		{
			using (TestHost.Enter("Floor4a"))
			{
				GameObject ext = F(3, "FireExtinguisher");
				Vector3 home = ext.transform.position;
				Transform nozzle = ext.transform.Find("Fire_Extinguisher1");
				// Point b is 1.5 units left of and 1 unit above the grab point. Over 20 frames
				// toward b, the extinguisher's sound, particle emission and a nozzle angle of 315
				// degrees all come on.
				Vector3 a = Up(ext, 0.3f), b = a + new Vector3(-1.5f, 1f, 0f);
				Player.TouchDown(0, Host.ToScreen(a));
				for (int i = 1; i <= 20; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(a, b, i / 20f))); Player.Step(); }
				Assert.True(ext.GetComponent<AudioSource>().isPlaying);
				Assert.True(nozzle.Find("Particles").GetComponent<ParticleSystem>().emission.enabled);
				Assert.Equal(315f, nozzle.localEulerAngles.z, 1);
				// It is moved back over the grab point and released. One second later it is
				// exactly at its home position, silent, not emitting and at angle 0.
				for (int i = 1; i <= 20; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(b, a, i / 20f))); Player.Step(); }
				Player.TouchUp(0);
				Player.RunSeconds(1f);
				Assert.Equal(home, ext.transform.position);
				Assert.False(ext.GetComponent<AudioSource>().isPlaying);
				Assert.False(nozzle.Find("Particles").GetComponent<ParticleSystem>().emission.enabled);
				Assert.Equal(0f, nozzle.localEulerAngles.z, 1);

				// Let go 1.5 units to the left instead, it falls to floor 3's ground.
				Host.Drag(Up(ext, 0.3f), Up(ext, 0.3f) + new Vector3(-1.5f, 0f, 0f));
				Player.RunSeconds(1.5f);
				Assert.Equal(Scenes.GroundY(3), ext.transform.position.y, 1);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ABallLetGoInTheHoopDropsThroughWithTheNetSwinging()
		{
			using (TestHost.Enter("Floor4a"))
			{
				GameObject ball = F(3, "Ball"), hoop = F(3, "Basketball");
				// Within 0.45 s of the drop, the ball is lined up on x with the hoop's Target,
				// BallIn has played and the net's y scale is squashed to between 0.6 and 0.99.
				Host.Drag(Up(ball), Up(hoop, 0.3f));
				Player.RunSeconds(0.45f);
				Assert.Equal(hoop.transform.Find("Target").position.x, ball.transform.position.x, 1);
				Assert.Contains("BallIn", Player.PlayedSounds);
				Assert.InRange(hoop.transform.Find("Basketball2/BasketballNet").localScale.y, 0.6f, 0.99f);
				Player.RunSeconds(2f);
				Assert.Equal(Scenes.GroundY(3), ball.transform.position.y, 1);
				// Two seconds later the ball is on the ground. The sounds starting with Ball are
				// exactly BallIn followed by Ball3.
				Assert.Equal(new[] { "BallIn", "Ball3" }, Player.PlayedSounds.Where(s => s.StartsWith("Ball")));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheRopeAnimatesAShopperAndLocksOutTheHoopWhichSquashesWhereItFalls()
		{
			using (TestHost.Enter("Floor2a"))
			{
				Character shopper = F(1, "Shopper").GetComponent<Character>();
				RopeJump rope = F(1, "JumpRope").GetComponent<RopeJump>();
				// Dropping the rope on the shopper's body trigger parents it to Body1. It also
				// enables its animator with InHands, starts its sound and particles, and sets the
				// shopper's m_LockedAnimation.
				Host.Drag(Up(rope.gameObject, 0.15f), shopper.transform.Find("BodyTrigger").position);
				Player.RunSeconds(0.5f);
				Assert.Same(shopper.transform.Find("Body1"), rope.transform.parent);
				Animator anim = rope.GetComponent<Animator>();
				Assert.True(anim.enabled && anim.GetBool("InHands"));
				Assert.True(rope.GetComponent<AudioSource>().isPlaying);
				Assert.True(rope.transform.Find("Particle1").gameObject.activeSelf);
				Assert.True(shopper.m_LockedAnimation);

				// The rope's parent is still Body1 at the end of the test after this drag.
				Host.Drag(Up(rope.gameObject, 0.15f), Up(rope.gameObject, 0.15f) + new Vector3(-2.5f, 0f, 0f));
				Player.RunSeconds(1.5f);
				GameObject hoop = F(1, "HulaHoop");
				// The hoop dropped one unit to the right lands squashed to (1, 0.6, 1).
				Host.Drag(Up(hoop, 0.15f), Up(hoop, 0.15f) + new Vector3(1f, 0f, 0f));
				Player.RunSeconds(1.5f);
				Assert.Equal(new Vector3(1f, 0.6f, 1f), hoop.transform.localScale);
				// With the shopper locked by the rope, the hoop dropped on the body trigger is not
				// mounted. It stays a child of the floor and is silent.
				Host.Drag(Up(hoop, 0.1f), shopper.transform.Find("BodyTrigger").position);
				Player.RunSeconds(1.5f);
				Assert.False(hoop.GetComponent<Circle>().m_IsMounted);
				Assert.Same(Scenes.Floors[1].transform, hoop.transform.parent);
				Assert.False(hoop.GetComponent<AudioSource>().isPlaying);
				Assert.Same(rope.transform.parent, shopper.transform.Find("Body1"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ConfettiHidesItselfAndBubblesAreGoneForGoodAfterTheirDelay()
		{
			using (TestHost.Enter("Floor4"))
			{
				GameObject popper = F(3, "Popper"), confetti = popper.transform.Find("Confetti").gameObject;
				// The confetti shows at once, is still shown at 0.4 s and is hidden by 0.6 s.
				Host.Tap(Up(popper, 0.3f));
				Assert.True(confetti.activeSelf);
				Player.RunSeconds(0.4f);
				Assert.True(confetti.activeSelf);
				Player.RunSeconds(0.2f);
				Assert.False(confetti.activeSelf);

				GameObject blower = F(3, "BubbleBlower");
				Host.Tap(Up(blower, 0.3f));
				Assert.True(blower.transform.Find("Bubbles").gameObject.activeSelf);
				// After 1.1 s the Bubbles child is gone, so Find returns null. A second tap two
				// frames later leaves the blower with no children at all.
				Player.RunSeconds(1.1f);
				Assert.Null(blower.transform.Find("Bubbles"));
				Host.Tap(Up(blower, 0.3f));
				Player.Step(2);
				Assert.Equal(0, blower.transform.childCount);
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J20 music ------------------------------------------------------------------------------------

		static void Drop(GameObject g, Vector3 to)
		{
			// Touches 0.2 above the object and moves to the target over 20 frames. It holds still
			// there for 0.1 s before releasing, then steps two frames.
			Vector3 from = Up(g);
			Player.TouchDown(0, Host.ToScreen(from));
			Player.Step(2);
			for (int i = 1; i <= 20; i++) { Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(from, to, i / 20f))); Player.Step(); }
			Player.RunSeconds(0.1f);
			Player.TouchUp(0);
			Player.Step(2);
		}

		[Fact]
		public void TheViolinAndTheClapperPlayInTimeWithTheDrumsWithTheirOtherHalfInTheLeftHand()
		{
			using (TestHost.Enter("Floor3a"))
			{
				// The band is every character on Game/Floor2 standing right of x 11.5. The first
				// of them is dragged onto the drums, and the second then takes the instruments.
				Character[] band = Host.Find("Game/Floor2").GetComponentsInChildren<Character>().Where(c => c.transform.position.x > 11.5f).ToArray();
				AudioSource drums = F(2, "Drums").GetComponent<AudioSource>();
				Host.Drag(band[0].transform.position + Vector3.up, drums.transform.position + Vector3.up);
				Player.RunSeconds(0.7f);
				Transform spine = band[1].transform.Find("Body1/Spine1/Spine2/Spine3"), right = spine.Find("RightArm1 1/RightArm2 1/RightArm3 1"), left = spine.Find("LeftArm1 1/LeftArm2 1/LeftArm3 1");

				GameObject violin = F(2, "Violin");
				Transform bow = violin.transform.Find("Stick");
				// Dropped at the left hand, the violin ends up parented to the right hand with its
				// bow in the left. It loops ViolinLoop in step with the drums' playback time, to
				// two decimals, and sets the Violin animator flag.
				Drop(violin, left.position);
				Player.RunSeconds(0.5f);
				AudioSource sound = violin.GetComponent<AudioSource>();
				Assert.Same(right, violin.transform.parent);
				Assert.Same(left, bow.parent);
				Assert.True(bow.gameObject.activeSelf);
				Assert.True(sound.isPlaying && sound.loop);
				Assert.Equal("ViolinLoop", sound.clip.name);
				Assert.Equal(drums.time, sound.time, 2);
				Assert.True(band[1].m_Animator.GetBool("Violin"));

				// Dragged away, the violin stops. Its bow returns under the violin and is hidden,
				// and the shared m_InstrumentCount reads 1 afterwards.
				Host.Drag(Up(violin), Up(violin) + new Vector3(-2f, 0f, 0f));
				Player.RunSeconds(1f);
				Assert.False(sound.isPlaying);
				Assert.Same(violin.transform, bow.parent);
				Assert.False(bow.gameObject.activeSelf);
				Assert.Equal(1, App._Instance.m_Sounds.m_InstrumentCount);

				GameObject clapper = F(2, "Clapper");
				Transform clap = clapper.transform.Find("Clap");
				Vector3 home = clap.localPosition;
				// The clapper goes to the right hand and its clap part to the left at local (0,
				// −0.1, 0), playing in step with the drums. Dragged away, the clap returns to the
				// clapper at its saved local position, and Clapping is cleared.
				Drop(clapper, right.position);
				Player.RunSeconds(0.5f);
				Assert.Same(right, clapper.transform.parent);
				Assert.Same(left, clap.parent);
				Assert.Equal(new Vector3(0f, -0.1f, 0f), clap.localPosition);
				Assert.True(band[1].m_Animator.GetBool("Clapping"));
				Assert.Equal(drums.time, clapper.GetComponent<AudioSource>().time, 2);
				Host.Drag(Up(clapper), Up(clapper) + new Vector3(-2f, 0f, 0f));
				Player.RunSeconds(1f);
				Assert.Same(clapper.transform, clap.parent);
				Assert.Equal(home, clap.localPosition);
				Assert.False(band[1].m_Animator.GetBool("Clapping"));
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
