/*
 * Checks how the character on the Floor3 scene answers the props around it: faces and voices,
 * clothes and hats, seats and holders, hair tools, food and drink. Each test enters the scene in a
 * using block, moves props with simulated touches through Drop, Hold or raw Player calls, and
 * advances frames or seconds. It then reads scene state directly: parents, active flags, animator
 * states and the character's public fields. Head, Mouth and Face look their objects up again from
 * PeopleProps.Person on every use, so they follow the rig as the tests change it. All tests but
 * the Mount reset one end by asserting that no exception was recorded.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>J10-J15 on the example's Game scene, floor 3: the props of PeopleProps around its character "Person".</summary>
	public class PeopleTests
	{
		/// <summary>
		/// Each test disposes the returned host at the end of its using block, so the scene is left
		/// even when an assertion throws.
		/// </summary>
		static Host Enter() { return TestHost.Enter("Floor3"); }

		/// <summary>
		/// Paths are relative to Game/Floor2. Props are looked up again by name after they move,
		/// and J15 relies on the lookup giving null once the apple has been eaten.
		/// </summary>
		static GameObject F(string path) { return Host.Find("Game/Floor2/" + path); }
		static Character P { get { return PeopleProps.Person; } }
		/// <summary>
		/// Head, and everything read below it, is resolved through this bone path on each access
		/// rather than cached.
		/// </summary>
		static Transform Head { get { return P.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1"); } }
		static Animator Mouth { get { return Head.Find("Mouth").GetComponent<Animator>(); } }
		/// <summary>
		/// True only when layer 0 of the mouth animator is in the named state on the frame it is
		/// read, so tests step the player before asking.
		/// </summary>
		static bool Face(string state) { return Mouth.GetCurrentAnimatorStateInfo(0).IsName(state); }
		/// <summary>
		/// The floor height is taken as the y of the point PeopleProps.At gives for (0, 0); fallen
		/// clothes and hats are checked against it.
		/// </summary>
		static float Ground { get { return PeopleProps.At(0f, 0f).y; } }

		/// <summary>A drag and drop that rests a moment over the target, so its trigger has met the prop before the release.</summary>
		static void Drop(Vector3 from, Vector3 to) { Hold(from, to, 0.1f); }

		/// <summary>Presses on from, moves to to, holds there for some seconds and lets go.</summary>
		static void Hold(Vector3 from, Vector3 to, float seconds)
		{
			// Two frames after the press let the touch take hold of the prop before it moves.
			Player.TouchDown(0, Host.ToScreen(from));
			Player.Step(2);
			// Twenty moves run from i/20 = 0.05 to 1.0, so the last one lands exactly on the
			// target and no frame moves more than a twentieth of the path.
			for (int i = 1; i <= 20; i++)
			{
				Player.TouchMove(0, Host.ToScreen(Vector3.Lerp(from, to, i / 20f)));
				Player.Step();
			}
			// The hold at the target is timed in seconds, apart from the frame count of the move:
			// Drop uses 0.1 s, the hair tools up to 2.6 s.
			Player.RunSeconds(seconds);
			Player.TouchUp(0);
			// Two frames after the release let the drop be handled before the caller asserts.
			Player.Step(2);
		}

		/// <summary>
		/// Uses raw touch calls instead of Drop because the face is checked while the flower is
		/// still held over it.
		/// </summary>
		[Fact]
		public void J10_AFlowerAtTheFaceMakesItWonderWithAVoice()
		{
			using (Enter())
			{
				GameObject flower = F("Flower");
				Player.TouchDown(0, Host.ToScreen(flower.transform.position));
				Player.Step(2);
				Player.TouchMove(0, Host.ToScreen(Head.position));
				Player.Step(10);
				Assert.True(Face("Wow"));
				Assert.Contains("VoiceWow", Player.PlayedSounds);
				// The eyes close only while the flower stays at the head; moving it 3 units to the
				// right, still held, opens them again.
				Assert.True(Head.Find("Eyes").GetComponent<Animator>().GetBool("Close"));
				Player.TouchMove(0, Host.ToScreen(Head.position + new Vector3(3f, 0f, 0f)));
				Player.Step(10);
				Assert.False(Head.Find("Eyes").GetComponent<Animator>().GetBool("Close"));
				Player.TouchUp(0);
				Player.Step(2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J11_AShirtFromTheRailIsWornAndTheOldOneDropsPacked()
		{
			using (Enter())
			{
				GameObject shirt = F("ClothesRail/Hanger0/Shirt");
				// The drop target for clothes is 1.2 units above the character's origin, on its
				// body rather than at its feet.
				Vector3 body = P.transform.position + new Vector3(0f, 1.2f, 0f);
				Drop(shirt.transform.position, body);
				// After thirty frames the shirt is worn: the prop itself is hidden yet kept as
				// m_UpperPart, and the right arm sprite is shown.
				Player.Step(30);
				Assert.False(shirt.activeSelf);
				Assert.Same(shirt, P.m_UpperPart);
				Assert.True(P.m_ArmRightSprite1.gameObject.activeSelf);

				GameObject dress = F("Dress");
				Drop(dress.transform.position, body);
				// Two seconds give the replaced shirt time to fall; it is shown again with its
				// ClothesPacked child and must lie within 0.5 of Ground.
				Player.RunSeconds(2f);
				Assert.Same(dress, P.m_UpperPart);
				Assert.True(shirt.activeSelf);
				Assert.True(shirt.transform.Find("ClothesPacked").gameObject.activeSelf);
				Assert.InRange(shirt.transform.position.y, Ground - 0.5f, Ground + 0.5f);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J12_AHatSitsOnTheHeadAndTheOldOneFalls()
		{
			using (Enter())
			{
				GameObject a = F("HatA"), b = F("HatB");
				Drop(a.transform.position, Head.position);
				Player.Step(30);
				// The first hat becomes a child of Head at the fixed local offset (0, 0.4, 0).
				Assert.Same(Head, a.transform.parent);
				Assert.Equal(new Vector3(0f, 0.4f, 0f), a.transform.localPosition);

				Drop(b.transform.position, Head.position);
				// Two seconds give the displaced hat time to fall; its bottom centre must match
				// Ground when both are rounded to one decimal.
				Player.RunSeconds(2f);
				Assert.Same(Head, b.transform.parent);
				Assert.NotSame(Head, a.transform.parent);
				Assert.Equal(Ground, a.GetComponent<ObjectBottom>().GetCenterPoint().y, 1);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J13_ACharacterDroppedOnAChairSitsAndSmiles()
		{
			using (Enter())
			{
				GameObject chair = F("Chair");
				// The character is picked up by its body, 1.2 above its origin, and released at
				// the same height over the chair.
				Drop(P.transform.position + new Vector3(0f, 1.2f, 0f), chair.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.RunSeconds(1f);
				// Seated, the character is parented to the chair, aligned to its x to two
				// decimals, set sitting and smiling.
				Assert.Same(chair.transform, P.transform.parent);
				Assert.True(P.m_Animator.GetBool("Sit"));
				Assert.Equal(chair.transform.position.x, P.transform.position.x, 2);
				Assert.True(Face("Smile"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J14_TheShaverHeldOverTheHairShavesItOff()
		{
			using (Enter())
			{
				// The hair object is taken before shaving so it can still be checked once it has
				// been deactivated.
				GameObject hair = Head.Find("Hair/Short").gameObject;
				// The shaver must stay 0.3 above the head for 2.6 s; Hold keeps the touch down
				// through that time.
				Hold(F("Shaver").transform.position, Head.position + new Vector3(0f, 0.3f, 0f), 2.6f);
				Assert.False(hair.activeSelf);
				Assert.True(Face("Laugh"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J15_AnAppleLetGoAtTheMouthIsEaten()
		{
			using (Enter())
			{
				Player.TouchDown(0, Host.ToScreen(F("Apple").transform.position));
				Player.Step(2);
				// 0.35 below the head is the mouth; five frames there, with the apple still held,
				// open it.
				Player.TouchMove(0, Host.ToScreen(Head.position + new Vector3(0f, -0.35f, 0f)));
				Player.Step(5);
				Assert.True(Face("Open"));
				// Only the release at the mouth gets the apple eaten: a second later F finds no
				// apple and the mouth is in its Eat state.
				Player.TouchUp(0);
				Player.RunSeconds(1f);
				Assert.Null(F("Apple"));
				Assert.True(Face("Eat"));
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- rules and branches, per family ------------------------------------------------------------

		[Fact]
		public void J10_MountedThingsSmileAfterAMomentAndTheVoiceEndsInANeutralFace()
		{
			using (Enter())
			{
				Drop(F("HatA").transform.position, Head.position);
				// Right after the hat is mounted the face is not yet smiling; the smile and its
				// voice come within 0.35 s.
				Assert.False(Face("Smile"));
				Player.RunSeconds(0.35f);
				Assert.True(Face("Smile"));
				Assert.Equal(ExpressionType.Smile, P.m_CurrentEmotion);
				Assert.Contains("VoiceSmile", Player.PlayedSounds);
				// 0.6 s later the emotion is Neutral again, once the smile's voice has ended.
				Player.RunSeconds(0.6f);
				Assert.Equal(ExpressionType.Neutral, P.m_CurrentEmotion);

				// A face already speaking is not cut off by the flower.
				Drop(F("HatB").transform.position, Head.position);
				// The 0.35 s wait lets the second hat's smile start, so the flower arrives while
				// the face is speaking.
				Player.RunSeconds(0.35f);
				Player.TouchDown(0, Host.ToScreen(F("Flower").transform.position));
				Player.Step(2);
				Player.TouchMove(0, Host.ToScreen(Head.position));
				Player.Step(5);
				Assert.Equal(ExpressionType.Smile, P.m_CurrentEmotion);
				// VoiceWow was not played earlier in this test, so its absence shows the flower
				// gave no voice at all.
				Assert.DoesNotContain("VoiceWow", Player.PlayedSounds);
				Player.TouchUp(0);
				Player.Step(2);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J10_AFaceWithoutAVoiceStillShows()
		{
			using (Enter())
			{
				// Empties the sound list of the smile entry, indexed by the enum's integer value.
				P.m_EmotionSound[(int)ExpressionType.Smile].m_Sounds.Clear();
				Drop(F("HatA").transform.position, Head.position);
				Player.RunSeconds(0.35f);
				Assert.True(Face("Smile"));
				// The smile animation still plays but m_CurrentEmotion stays Neutral, so the test
				// expects the emotion field to follow the voice rather than the face.
				Assert.Equal(ExpressionType.Neutral, P.m_CurrentEmotion);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J11_TheLogoMachinePrintsTheChosenLogoWhichIsWornToo()
		{
			using (Enter())
			{
				GameObject shirt = F("ClothesRail/Hanger0/Shirt"), machine = F("ClothesMashine");
				Drop(shirt.transform.position, machine.transform.position);
				Player.Step(30);
				// On the machine the shirt is snapped under its SnapperHolder child.
				Assert.Same(machine.transform.Find("SnapperHolder"), shirt.transform.parent);

				ClothesMashineLogos logos = machine.transform.Find("Logos").GetComponent<ClothesMashineLogos>();
				Host.Tap(machine.transform.Find("ButtonRight").position);
				// Two taps must bring the index from 1 round to 2; neither plain counting up (1,
				// 2, 3) nor down (1, 0, -1) does that, so the buttons' stepping wraps.
				Assert.Equal(1, logos.GetIndex());
				Host.Tap(machine.transform.Find("ButtonLeft").position);
				Host.Tap(machine.transform.Find("ButtonLeft").position);
				Assert.Equal(2, logos.GetIndex());
				// Twenty frames let the display switch from Logo0 to Logo2.
				Player.Step(20);
				Assert.True(logos.transform.Find("Logo2").gameObject.activeSelf);
				Assert.False(logos.transform.Find("Logo0").gameObject.activeSelf);

				Host.Tap(machine.transform.Find("ButtonOn").position);
				// 3.2 s covers the print; the chosen logo then shows on the shirt's own
				// LogoPositions and, once worn, on the body's.
				Player.RunSeconds(3.2f);
				Assert.True(shirt.transform.Find("LogoPositions/Logo2").gameObject.activeSelf);
				Drop(shirt.transform.position, P.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.Step(10);
				Assert.Same(shirt, P.m_UpperPart);
				Assert.True(P.transform.Find("Body1/Spine1/Spine2/LogoPositions/Logo2").gameObject.activeSelf);

				// Pants over a dress: the dress comes off as well.
				Drop(F("Dress").transform.position, P.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.Step(10);
				// The dress sets m_HasFullBody and takes the shirt's place, so the shirt drops and
				// is active again.
				Assert.True(P.m_HasFullBody);
				Assert.True(shirt.activeSelf);
				Drop(F("Pants").transform.position, P.transform.position + new Vector3(0f, 1.2f, 0f));
				// Pants over the dress empty the upper slot and clear m_HasFullBody; the dress,
				// found again under the floor by name, shows packed.
				Player.RunSeconds(1f);
				Assert.Equal("Pants", P.m_LowerPart.name);
				Assert.Null(P.m_UpperPart);
				Assert.False(P.m_HasFullBody);
				Assert.True(F("Dress").transform.Find("ClothesPacked").gameObject.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J12_EachAccessoryGoesToItsBodyPart()
		{
			using (Enter())
			{
				// The arm bones are found from the head's parent, the last spine bone.
				Transform spine = Head.parent, left = spine.Find("LeftArm1 1/LeftArm2 1/LeftArm3 1"), right = spine.Find("RightArm1 1/RightArm2 1/RightArm3 1");
				GameObject glasses = F("Glasses"), shoes = F("Shoes"), maracas = F("Maracas"), lolly = F("Lollipop");
				Drop(glasses.transform.position, Head.position);
				Assert.Same(Head.Find("Eyes"), glasses.transform.parent);
				// Glasses go under Eyes at the height of EyesOpen, to three decimals.
				Assert.Equal(Head.Find("Eyes/EyesOpen").localPosition.y, glasses.transform.localPosition.y, 3);

				Drop(shoes.transform.position, P.transform.position + new Vector3(0f, 0.2f, 0f));
				// Shoes dropped 0.2 above the origin add a Left object under the left leg's last
				// bone.
				Assert.NotNull(P.transform.Find("Body1/LeftLeg1 1/LeftLeg2 1/LeftLeg3 1/Left"));

				// A hand item; something worn on the body frees the hands.
				Drop(lolly.transform.position, right.position - new Vector3(0f, 0.2f, 0f));
				Assert.Same(right, lolly.transform.parent);
				GameObject pack = F("Backpack");
				// The backpack goes on BodyTrigger, and a second later the lollipop is no longer
				// held by the right hand.
				Drop(pack.transform.position, P.transform.position + new Vector3(0f, 1.3f, 0f));
				Player.RunSeconds(1f);
				Assert.Same(P.transform.Find("BodyTrigger"), pack.transform.parent);
				Assert.NotSame(right, lolly.transform.parent);

				// An instrument for the left hand goes there when it is dropped on the right one.
				Drop(maracas.transform.position, right.position - new Vector3(0f, 0.2f, 0f));
				Assert.Same(left, maracas.transform.parent);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J12_AMountResetWithoutATriggerKeepsItsFloor()
		{
			using (Enter())
			{
				// no scene holds a plain Mount, so its reset is called as its callers may, without a trigger
				Mount m = F("HatA").AddComponent<Mount>();
				m.m_Floor = 2;
				m.m_IsMounted = true;
				m.ResetVisual();
				// The reset clears m_IsMounted but must keep m_Floor at 2.
				Assert.False(m.m_IsMounted);
				Assert.Equal(2, m.m_Floor);
			}
		}

		[Fact]
		public void J13_HoldersTakeTheirObjectsAndGiveThemBack()
		{
			using (Enter())
			{
				GameObject box = F("Box"), shelf = F("Shelf"), potato = F("Potato"), flag = F("Flag"), cart = F("ShopCart");
				// Dropped on the shelf, the box is parented to it with its bottom centre at the
				// shelf's y.
				Drop(box.transform.position, shelf.transform.position);
				Player.Step(30);
				Assert.Same(shelf.transform, box.transform.parent);
				Assert.Equal(shelf.transform.position.y, box.GetComponent<ObjectBottom>().GetCenterPoint().y, 2);
				// A bag dropped on the shelf while the box is there is expected not to be parented
				// to it.
				Drop(F("Bag").transform.position, shelf.transform.position);
				Player.RunSeconds(1f);
				Assert.NotSame(shelf.transform, F("Bag").transform.parent);

				// Dragging the box 2 units down takes it off the shelf; it returns under Floors[2]
				// and comes to rest within 0.5 above Ground.
				Drop(box.transform.position, box.transform.position + new Vector3(0f, -2f, 0f));
				Player.RunSeconds(1.5f);
				Assert.Same(Scenes.Floors[2].transform, box.transform.parent);
				Assert.InRange(box.transform.position.y, Ground, Ground + 0.5f);

				Drop(potato.transform.position, F("Basket").transform.position);
				Player.Step(30);
				Assert.Same(F("Basket").transform, potato.transform.parent);
				// In the basket the potato's collider is disabled.
				Assert.False(potato.GetComponent<BoxCollider2D>().enabled);

				Drop(flag.transform.position, F("FlagPole").transform.position);
				Player.Step(30);
				// Pressing the flag on its pole is enough to take it back under the floor; the
				// parent is checked before the release.
				Player.TouchDown(0, Host.ToScreen(flag.transform.position));
				Player.Step(2);
				Assert.Same(Scenes.Floors[2].transform, flag.transform.parent);
				Player.TouchUp(0);

				Player.TouchDown(0, Host.ToScreen(cart.transform.position));
				// The cart's bag holder tilts to 90° while the cart is held and is back at 0
				// within 60 frames of the release; precision 0 compares whole degrees.
				Player.Step(30);
				Assert.Equal(90f, cart.transform.Find("ShopBagHolder").localEulerAngles.z, 0);
				Player.TouchUp(0);
				Player.Step(60);
				Assert.Equal(0f, cart.transform.Find("ShopBagHolder").localEulerAngles.z, 0);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J13_OnTheTrampolineTheCharacterJumpsUntilPickedUp()
		{
			using (Enter())
			{
				GameObject tr = F("Trampoline");
				// Dropped by its body over the trampoline, the character starts it jumping with
				// particles, is animation-locked and laughs.
				Drop(P.transform.position + new Vector3(0f, 1.2f, 0f), tr.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.RunSeconds(0.5f);
				Assert.True(tr.GetComponent<Animator>().GetBool("Jumping"));
				Assert.True(tr.transform.Find("Particle1").gameObject.activeSelf);
				Assert.True(P.m_LockedAnimation);
				Assert.True(Face("Laugh"));

				// Locked in the jump, it takes no animating accessory; picked up, it stops and can sit on the chair.
				Transform hand = P.transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1");
				Drop(F("Maracas").transform.position, hand.position - new Vector3(0f, 0.2f, 0f));
				// The check passes if the maracas are gone or not mounted; it fails only if they
				// mounted on the locked character.
				Assert.False(F("Maracas") == null || F("Maracas").GetComponent<MountRefactor>().m_IsMounted);
				// Picking the character up off the trampoline stops the jump and particles, and
				// the chair then seats it.
				Drop(P.transform.position + new Vector3(0f, 1.2f, 0f), F("Chair").transform.position + new Vector3(0f, 1.2f, 0f));
				Player.RunSeconds(1f);
				Assert.False(tr.GetComponent<Animator>().GetBool("Jumping"));
				Assert.False(tr.transform.Find("Particle1").gameObject.activeSelf);
				Assert.True(P.m_Animator.GetBool("Sit"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J14_ScissorsChangeTheStyleAndTheDryerMakesAnAfro()
		{
			using (Enter())
			{
				Transform hair = Head.Find("Hair");
				// Held 0.2 above the head for 2.3 s, the scissors turn Short off and Long on; half
				// a second later the face shows Wow.
				Hold(F("Scizors").transform.position, Head.position + new Vector3(0f, 0.2f, 0f), 2.3f);
				Assert.False(hair.Find("Short").gameObject.activeSelf);
				Assert.True(hair.Find("Long").gameObject.activeSelf);
				Player.RunSeconds(0.5f);
				Assert.True(Face("Wow"));

				GameObject chair = F("ChairDryer");
				Drop(P.transform.position + new Vector3(0f, 1.2f, 0f), chair.transform.position + new Vector3(0f, 1.2f, 0f));
				Player.Step(30);
				// Dropped on the dryer chair, the character is stored as m_Character; tapping the
				// dryer and waiting 3 s swaps Long for Afro.
				Assert.Same(P, chair.GetComponent<ChairDryer>().m_Character);
				Host.Tap(chair.transform.Find("HairDryer").position);
				Player.RunSeconds(3f);
				Assert.True(hair.Find("Afro").gameObject.activeSelf);
				Assert.False(hair.Find("Long").gameObject.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J14_ScissorsLetGoAtTheHeadAndFallenAwayCutNothing()
		{
			using (Enter())
			{
				GameObject scizors = F("Scizors");
				// Scissors let go at the head, not held there, are left lying for a second.
				Drop(scizors.transform.position, Head.position + new Vector3(0f, 0.2f, 0f));
				Player.RunSeconds(1f);
				// The character is carried 8 units to the right, away from the scissors.
				Drop(P.transform.position + new Vector3(0f, 1.2f, 0f), P.transform.position + new Vector3(8f, 1.2f, 0f));
				// A Hold whose start and end are the same point keeps the scissors pressed in
				// place for 2.3 s away from the head, and the short hair must stay.
				Hold(scizors.transform.position + new Vector3(0f, 0.2f, 0f), scizors.transform.position + new Vector3(0f, 0.2f, 0f), 2.3f);
				Assert.True(Head.Find("Hair/Short").gameObject.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J14_AShavedBeardGoesBackToItsShelfSprayColoursAndTheDryerBlowsTheHair()
		{
			using (Enter())
			{
				GameObject beard = F("BeardShelves/ShelfMustashes1/Beard");
				// The shelf is kept because the beard's parent changes when it is worn and is
				// checked again after shaving.
				Transform shelf = beard.transform.parent;
				Drop(beard.transform.position, Head.position - new Vector3(0f, 0.3f, 0f));
				Assert.Same(Head.Find("BeardParent"), beard.transform.parent);
				// The spray is held left of and below the head, at the beard, for a second; the
				// beard's tint must no longer be white.
				Hold(F("HairSpray").transform.position, Head.position + new Vector3(-0.8f, -0.9f, 0f), 1f);
				Assert.NotEqual(Color.white, beard.GetComponent<SpriteRenderer>().color);

				// Shaving 0.2 below the head returns the beard, active, to the shelf it came from.
				Hold(F("Shaver").transform.position, Head.position + new Vector3(0f, -0.2f, 0f), 2.6f);
				Assert.Same(shelf, beard.transform.parent);
				Assert.True(beard.activeSelf);

				Color before = Head.Find("Hair/Short").GetComponent<SpriteRenderer>().color;
				// Held higher, 0.3 below the head, the spray tints the short hair instead.
				Hold(F("HairSpray").transform.position, Head.position + new Vector3(-0.8f, -0.3f, 0f), 1f);
				Assert.NotEqual(before, Head.Find("Hair/Short").GetComponent<SpriteRenderer>().color);

				Player.TouchDown(0, Host.ToScreen(F("HandDryer").transform.position));
				Player.Step(2);
				Player.TouchMove(0, Host.ToScreen(Head.position + new Vector3(-1f, -0.1f, 0f)));
				Player.Step(10);
				// While the hand dryer is held beside the head the hair animator plays
				// HairAnimation and the eyes close; two frames after the release it is back in
				// Idle.
				Assert.True(Head.Find("Hair").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HairAnimation"));
				Assert.True(Head.Find("Eyes").GetComponent<Animator>().GetBool("Close"));
				Player.TouchUp(0);
				Player.Step(2);
				Assert.True(Head.Find("Hair").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J15_UnwantedFoodIsRefusedAndPouringFillsTheGlassAndGivesADrink()
		{
			using (Enter())
			{
				Drop(F("Pepper").transform.position, Head.position + new Vector3(0f, -0.35f, 0f));
				// Pepper at the mouth makes the face Mad and is not eaten: it still exists a
				// second later.
				Assert.True(Face("Mad"));
				Player.RunSeconds(1f);
				Assert.NotNull(F("Pepper"));

				FillableWater jug = F("Jug").GetComponent<FillableWater>();
				FillableWaterGlass glass = F("Glass").GetComponent<FillableWaterGlass>();
				Player.TouchDown(0, Host.ToScreen(jug.transform.position));
				Player.Step(2);
				// The jug is held at the glass's lower right for 1.5 s to pour, then moved 2 units
				// below before the release.
				Player.TouchMove(0, Host.ToScreen(glass.transform.position + new Vector3(0.3f, -0.3f, 0f)));
				Player.RunSeconds(1.5f);
				Player.TouchMove(0, Host.ToScreen(glass.transform.position + new Vector3(0f, -2f, 0f)));
				Player.Step(5);
				Player.TouchUp(0);
				Player.Step(2);
				// A full pour leaves the glass at 1, its water shader's _Alpha at 1 and the jug at
				// 0, each to two decimals.
				Assert.Equal(1f, glass.m_Value, 2);
				Assert.Equal(1f, glass.transform.Find("PotWater").GetComponent<MeshRenderer>().material.GetFloat("_Alpha"), 2);
				Assert.Equal(0f, jug.m_Value, 2);

				Player.RunSeconds(1f);
				TeaPot pot = F("TeaPot").GetComponent<TeaPot>();
				// Half a second of the tea pot over the jug refills it to between 0.3 and 1, and
				// the jug water takes the pot's colour.
				Hold(pot.transform.position, jug.transform.position + new Vector3(-0.3f, 0.2f, 0f), 0.5f);
				Assert.InRange(jug.m_Value, 0.3f, 1f);
				Assert.Equal(pot.m_Color, jug.transform.Find("PotWater").GetComponent<SpriteRenderer>().color);

				Player.TouchDown(0, Host.ToScreen(jug.transform.position));
				Player.Step(2);
				// Carried to the mouth, 0.3 below the head, the jug gives the Drink face while
				// still held.
				Player.TouchMove(0, Host.ToScreen(Head.position - new Vector3(0f, 0.3f, 0f)));
				Player.Step(10);
				Assert.True(Face("Drink"));
				Player.TouchUp(0);
				Player.Step(2);

				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
