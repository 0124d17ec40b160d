using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J10-J15 (faces, dress-up, accessories, holders and seats, hair salon, eating and drinking).
	/// They stand on floor 2, left of the scene's character, around a second character ("Person") that has the head, legs,
	/// clothes slots and seat snapper these props look up. Props float where placed until dragged; dropped ones fall.</summary>
	public static class PeopleProps
	{
		/// <summary>The props' floor, and the layer of the head's HairTrigger and BeardParent that the spray and dryer rays look for.</summary>
		public const int FloorIndex = 2, HairLayer = 23;
		public static Character Person;

		static Transform Floor { get { return Scenes.Floors[FloorIndex].transform; } }

		/// <summary>A world position on floor 2, up metres above its ground.</summary>
		public static Vector3 At(float x, float up) { return new Vector3(x, Scenes.GroundY(FloorIndex) + up, 0f); }

		public static void Place()
		{
			Person = BuildPerson(At(-6f, 0f));
			// J10 faces
			Flower(At(-3f, 2f));
			// J11 dress-up: a rail with a shirt, pants and a dress lying packed, the logo machine
			Rail(At(-13.5f, 4.5f), At(-11.5f, 4.5f), Clothes("Shirt", BodyPart.Upper, At(-13f, 4f), false));
			Clothes("Pants", BodyPart.Lower, At(-10.5f, 4f), true);
			Clothes("Dress", BodyPart.Full, At(-9.5f, 4f), true);
			LogoMachine(At(-7.5f, 4f));
			// J12 accessories; those worn inside the body's box sit just in front of it (z -0.1; ArmsUpMount turns z round), so a touch takes them off
			Mount<MountRefactor>("HatA", MountType.Hat, At(-13.5f, 2f), new Vector3(0f, 0.4f, 0f));
			Mount<MountRefactor>("HatB", MountType.Hat, At(-12.5f, 2f), new Vector3(0f, 0.4f, 0f));
			Mount<GlassesMount>("Glasses", MountType.Glasses, At(-11.5f, 2f), new Vector3(0f, 0f, -0.1f));
			Shoes(At(-10.5f, 2f));
			Mount<MountRefactor>("Lollipop", MountType.RightHand, At(-9.5f, 2f), new Vector3(0f, 0f, -0.1f));
			Mount<ArmsUpMount>("Balloon", MountType.BothHands, At(-8.5f, 2f), new Vector3(0f, 0.3f, 0.1f));
			Mount<MountRefactor>("Backpack", MountType.Body, At(-4f, 2f), new Vector3(0f, 0f, -0.1f));
			Mount<MountToOtherHand>("Maracas", MountType.Instrument, At(-2f, 2f), new Vector3(0f, 0f, -0.1f)).m_HandType = MountToOtherHand.HandType.Left;
			// J13 holders and seats
			Seat<AnimationSnapper>("Chair", At(-9f, 0.6f));
			Trampoline(At(-12.5f, 0.5f));
			Holder<SnapperHolder>("Shelf", "Box", At(-5f, 8.5f));
			Item<Snapper>("Box", At(-5f, 7f));
			Holder<SnapperHolderDistance>("Hook", "Bag", At(-4f, 8.5f));
			Item<Snapper>("Bag", At(-4f, 7f));
			Holder<PotatoSnapper>("Basket", "Potato", At(-3f, 8.5f));
			Item<Snapper>("Potato", At(-3f, 7f));
			Holder<SnapperHolder>("FlagPole", "Flag", At(-2f, 8.5f));
			Item<FlagSnapper>("Flag", At(-2f, 7f));
			Holder<JumpRopeHolder>("RopeHook", "Rope", At(-1f, 8.5f));
			Item<Snapper>("Rope", At(-1f, 7f));
			Holder<SnapperHolder>("CartStand", "ShopCart", At(0f, 8.5f));
			ShopCart(At(0f, 7f));
			// J14 hair salon
			Shaver(At(-13.5f, 6.5f));
			Scizors(At(-12.5f, 6.5f));
			Spray(At(-11.5f, 6.5f));
			HandDryer(At(-12.5f, 8f));
			BeardShelves(At(-10f, 6.5f));
			ChairDryer(At(-1f, 0.6f));
			// J15 eating and drinking
			Food("Apple", At(-2f, 4f), true);
			Food("Pepper", At(-1f, 4f), false).m_CharactersWontEat.Add(Person);
			Jug(At(-4.5f, 4f));
			Glass(At(-3.5f, 4f));
			TeaPot(At(-5.5f, 6.5f));
		}

		// ---- building blocks ------------------------------------------------------------------------------

		/// <summary>An object on floor 2 at a world position with a box collider (trigger or not), then the components in order.</summary>
		static GameObject Body(string name, Transform parent, Vector3 pos, Vector2 size, bool trigger, params Type[] comps)
		{
			GameObject go = Go(name, parent ?? Floor);
			go.transform.position = pos;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = trigger;
			foreach (Type t in comps) go.AddComponent(t);
			foreach (OrderedObject o in go.GetComponents<OrderedObject>()) o.m_PFloor = FloorIndex;
			return go;
		}

		/// <summary>A draggable prop: ObjectBottom at its foot, a box collider, then the components (a GravityObject kind among them).</summary>
		static GameObject Prop(string name, Vector3 pos, Vector2 size, params Type[] comps)
		{
			GameObject go = Go(name, Floor, typeof(ObjectBottom));
			go.GetComponent<ObjectBottom>().m_Center = new Vector3(0f, -size.y / 2f, 0f);
			go.transform.position = pos;
			go.AddComponent<BoxCollider2D>().size = size;
			foreach (Type t in comps) go.AddComponent(t);
			foreach (OrderedObject o in go.GetComponents<OrderedObject>()) o.m_PFloor = FloorIndex;
			return go;
		}

		static GameObject Sprite(string name, Transform parent, Vector3 local = default(Vector3))
		{
			GameObject go = Go(name, parent, local, typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			return go;
		}

		static T Trigger<T>(GameObject go, Character c, Vector2 size, params MountType[] types) where T : CharacterTrigger
		{
			go.layer = 2;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = size;
			T t = go.AddComponent<T>();
			t.m_CanOrder = false;
			t.m_Parent = c;
			t.m_AvailableTypes = new List<MountType>(types);
			return t;
		}

		// ---- people ---------------------------------------------------------------------------------------

		/// <summary>A character (Scenes.BuildCharacter) with what the J10-J15 props look up: the head's HatTrigger with Eyes/EyesOpen,
		/// Hair styles, BeardParent, HairTrigger, the mouth's MouthOpen and FillableMouth; legs with a ShoeTrigger; the clothes'
		/// sprite slots, skirt and logo positions; an AudioSource for sliding shoes; a Snapper for seats.</summary>
		public static Character BuildPerson(Vector3 pos, string name = "Person")
		{
			Character c = Scenes.BuildCharacter(Floor, FloorIndex, pos);
			c.name = name;
			c.gameObject.AddComponent<AudioSource>();
			c.gameObject.AddComponent<Snapper>();
			Transform body = c.transform.Find("Body1"), spine = body.Find("Spine1/Spine2/Spine3"), head = spine.Find("Head 1");
			foreach (string side in new[] { "Right", "Left" })
			{
				Transform arm1 = spine.Find(side + "Arm1 1");
				Sprite(side + "Sprite1", arm1);
				Sprite(side + "Sprite2", arm1.Find(side + "Arm2 1"));
				Transform leg1 = Go(side + "Leg1 1", body, new Vector3(side == "Right" ? 0.2f : -0.2f, -0.3f, 0f)).transform;
				Sprite(side + "Sprite1", leg1);
				Transform leg2 = Go(side + "Leg2 1", leg1, new Vector3(0f, -0.4f, 0f)).transform;
				Sprite(side + "Sprite2", leg2);
				Go(side + "Leg3 1", leg2, new Vector3(0f, -0.4f, 0f));
			}
			Sprite("BodySprite", body);
			Sprite("BodySprite2", body);
			Go("BodySkirt", body);
			Sprite("Skirt", c.transform).SetActive(false);
			Sprite("Body0", c.transform);
			Transform logos = Go("LogoPositions", spine.parent).transform;
			for (int i = 0; i < 3; i++) Sprite("Logo" + i, logos).SetActive(false);

			Trigger<HatTrigger>(head.gameObject, c, new Vector2(0.8f, 0.8f), MountType.Hat, MountType.Glasses, MountType.Beard);
			head.gameObject.AddComponent<FillableMouth>().m_CanOrder = false;
			Go("EyesOpen", head.Find("Eyes"), new Vector3(0f, 0.05f, 0f));
			Transform hair = Go("Hair", head, new Vector3(0f, 0.3f, 0f), typeof(Animator)).transform;
			Sprite("Short", hair);
			Sprite("Long", hair).SetActive(false);
			Sprite("Afro", hair).SetActive(false);
			foreach (string part in new[] { "HairTrigger", "BeardParent" })
			{
				GameObject t = Go(part, head, part == "HairTrigger" ? new Vector3(0f, 0.3f, 0.5f) : new Vector3(0f, -0.3f, 0f), typeof(BoxCollider2D));
				t.layer = HairLayer;
				t.GetComponent<BoxCollider2D>().isTrigger = true;
				t.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.3f);
			}
			GameObject mouth = Go("MouthTrigger", head, new Vector3(0f, -0.2f, 0f), typeof(BoxCollider2D));
			mouth.layer = 2;
			mouth.GetComponent<BoxCollider2D>().isTrigger = true;
			mouth.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.3f);
			MouthOpen mo = mouth.AddComponent<MouthOpen>();
			mo.m_CanOrder = false;
			mo.m_Character = c;
			Trigger<ShoeTrigger>(Go("ShoeTrigger", c.transform, new Vector3(0f, 0.3f, 0f)), c, new Vector2(0.8f, 0.6f), MountType.Shoes);
			return c;
		}

		/// <summary>J10: a flower that makes a face (Wow, eyes closed) while it is held at a character's head.</summary>
		public static EmotionOnTrigger Flower(Vector3 pos)
		{
			EmotionOnTrigger e = Prop("Flower", pos, new Vector2(0.4f, 0.6f), typeof(GravityObject), typeof(EmotionOnTrigger)).GetComponent<EmotionOnTrigger>();
			e.m_Emotion = ExpressionType.Wow;
			e.m_CloseEyes = true;
			return e;
		}

		// ---- dress-up -------------------------------------------------------------------------------------

		/// <summary>J11: a piece of clothing, registered with the ClothesManager under its name. Shirts and dresses carry logo positions.</summary>
		public static ClothesSnapper Clothes(string name, BodyPart part, Vector3 pos, bool packed)
		{
			Scenes.App.m_Clothes.m_Clothes.Add(new ClothesParameter
			{
				m_Name = name, m_BodyPart = part, m_CanAddLogo = part != BodyPart.Lower, m_Sprite1 = Blank, m_Sprite2 = Blank,
				m_FullSprite1 = Blank, m_FullSprite2 = Blank, m_BodySprite = Blank, m_BodySprite2 = Blank,
			});
			GameObject go = Prop(name, pos, new Vector2(0.8f, 0.8f), typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(GravityObject), typeof(ClothesSnapper));
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			go.GetComponent<SpriteRenderer>().enabled = !packed;
			go.GetComponent<PolygonCollider2D>().isTrigger = true;
			go.GetComponent<PolygonCollider2D>().enabled = !packed;
			go.GetComponent<BoxCollider2D>().enabled = packed;
			Sprite("ClothesPacked", go.transform).SetActive(packed);
			if (part != BodyPart.Lower)
			{
				GameObject logos = Go("LogoPositions", go.transform, typeof(ClothesMashineLogos));
				for (int i = 0; i < 3; i++) Sprite("Logo" + i, logos.transform).SetActive(false);
			}
			return go.GetComponent<ClothesSnapper>();
		}

		/// <summary>J11: a clothes rail (ClothesHolderLine) with one hanger per piece, each holding it from the start.</summary>
		public static ClothesHolderLine Rail(Vector3 start, Vector3 end, params ClothesSnapper[] clothes)
		{
			GameObject go = Go("ClothesRail", Floor, typeof(AudioSource), typeof(ClothesHolderLine));
			go.GetComponent<AudioSource>().clip = Clip("Rail", 2f);
			ClothesHolderLine line = go.GetComponent<ClothesHolderLine>();
			line.m_HolderStart = Go("Start", go.transform).transform;
			line.m_HolderStart.position = start;
			line.m_HolderEnd = Go("End", go.transform).transform;
			line.m_HolderEnd.position = end;
			for (int i = 0; i < clothes.Length; i++)
			{
				GameObject h = Body("Hanger" + i, go.transform, clothes[i].transform.position + Vector3.up * 0.4f, new Vector2(0.6f, 0.6f), true,
					typeof(Rigidbody2D), typeof(ObjectBottom), typeof(ClothesSnapperHolder), typeof(MovingObject));
				ClothesSnapperHolder holder = h.GetComponent<ClothesSnapperHolder>();
				holder.m_SnapName = clothes[i].name;
				holder.m_SnapObject = clothes[i];
				line.m_Holders.Add(holder);
			}
			return line;
		}

		/// <summary>J11: the logo machine: a holder for a shirt, arrow buttons choosing a logo, the On button printing it.</summary>
		public static GameObject LogoMachine(Vector3 pos)
		{
			GameObject m = Go("ClothesMashine", Floor, typeof(Animator));
			m.transform.position = pos;
			GameObject logos = Go("Logos", m.transform, new Vector3(0f, 1.2f, 0f), typeof(ClothesMashineLogos));
			for (int i = 0; i < 3; i++) Sprite("Logo" + i, logos.transform).SetActive(i == 0);
			Sprite("Shirts", m.transform, new Vector3(0f, 1.2f, 0f));
			Body("SnapperHolder", m.transform, pos, new Vector2(1f, 1f), true, typeof(Rigidbody2D), typeof(ObjectBottom), typeof(SnapperHolder))
				.GetComponent<SnapperHolder>().m_SnapName = "Shirt";
			foreach (int step in new[] { -1, 1 })
			{
				ClothesMashineButtonSwitch b = Body(step < 0 ? "ButtonLeft" : "ButtonRight", m.transform, pos + new Vector3(step * 0.9f, 1.2f, 0f),
					new Vector2(0.4f, 0.4f), false, typeof(ClothesMashineButtonSwitch)).GetComponent<ClothesMashineButtonSwitch>();
				b.m_CanOrder = false;
				b.m_Step = step;
				b.m_Sound = SoundType.PickPlastic;
				b.m_OnPosition = b.transform.localPosition + new Vector3(0f, -0.05f, 0f);
			}
			ClothesMashineButtonTurnOn on = Body("ButtonOn", m.transform, pos + new Vector3(0f, 1.9f, 0f), new Vector2(0.4f, 0.4f), false,
				typeof(ClothesMashineButtonTurnOn)).GetComponent<ClothesMashineButtonTurnOn>();
			on.m_CanOrder = false;
			on.m_OnPosition = on.transform.localPosition + new Vector3(0f, -0.05f, 0f);
			Go("Particle", m.transform, typeof(ParticleSystem));
			Go("Particle2", m.transform, typeof(ParticleSystem));
			Go("DoorSlide", m.transform, typeof(Animator));
			return m;
		}

		// ---- accessories ----------------------------------------------------------------------------------

		/// <summary>J12: an accessory of a MountRefactor kind that mounts on the trigger taking its type, at a local position.</summary>
		public static T Mount<T>(string name, MountType type, Vector3 pos, Vector3 mountPos) where T : MountRefactor
		{
			T m = Prop(name, pos, new Vector2(0.5f, 0.4f), typeof(T)).GetComponent<T>();
			m.m_Type = type;
			m.m_Position = mountPos;
			m.m_Emotion = ExpressionType.Smile;
			return m;
		}

		/// <summary>J12: a pair of shoes (ShoeMount with Left and Right) that go onto the legs.</summary>
		public static ShoeMount Shoes(Vector3 pos)
		{
			GameObject go = Prop("Shoes", pos, new Vector2(0.6f, 0.3f), typeof(ShoeMount));
			Sprite("Left", go.transform, new Vector3(-0.15f, 0f, 0f));
			Sprite("Right", go.transform, new Vector3(0.15f, 0f, 0f));
			ShoeMount s = go.GetComponent<ShoeMount>();
			s.m_Type = MountType.Shoes;
			s.m_Position = new Vector3(0f, 0f, -0.1f);
			s.m_Emotion = ExpressionType.Smile;
			s.m_LeftScale = s.m_RightScale = Vector3.one;
			return s;
		}

		// ---- holders and seats ----------------------------------------------------------------------------

		/// <summary>J13: a seat (an AnimationSnapper kind) that takes a character: it sits (animator state Sit) and smiles.</summary>
		public static T Seat<T>(string name, Vector3 pos) where T : AnimationSnapper
		{
			T s = Body(name, null, pos, new Vector2(1f, 1.2f), true, typeof(Rigidbody2D), typeof(ObjectBottom), typeof(Animator), typeof(T)).GetComponent<T>();
			s.m_SnapName = "Person";
			s.m_StateName = "Sit";
			s.m_Emotion = ExpressionType.Smile;
			s.m_MinDistance = 2f;
			return s;
		}

		/// <summary>J13: a trampoline the character jumps on, with its two particle children.</summary>
		public static Trampoline Trampoline(Vector3 pos)
		{
			Trampoline t = Seat<Trampoline>("Trampoline", pos);
			t.m_StateName = "Jump";
			t.m_Emotion = ExpressionType.Laugh;
			Go("Particle1", t.transform, typeof(ParticleSystem)).SetActive(false);
			Go("Particle2", t.transform, typeof(ParticleSystem)).SetActive(false);
			return t;
		}

		/// <summary>J13: a holder (a SnapperHolder kind) taking objects of one name.</summary>
		public static T Holder<T>(string name, string snapName, Vector3 pos) where T : SnapperHolder
		{
			T h = Body(name, null, pos, new Vector2(0.8f, 0.8f), true, typeof(Rigidbody2D), typeof(ObjectBottom), typeof(T)).GetComponent<T>();
			h.m_SnapName = snapName;
			return h;
		}

		/// <summary>J13: an object for a holder: a GravityObject with a Snapper of the given kind.</summary>
		public static Snapper Item<T>(string name, Vector3 pos) where T : Snapper
		{
			return Prop(name, pos, new Vector2(0.5f, 0.5f), typeof(GravityObject), typeof(T)).GetComponent<Snapper>();
		}

		/// <summary>J13: a shop cart, whose bag holder tilts while it is carried.</summary>
		public static Snapper ShopCart(Vector3 pos)
		{
			Snapper cart = Item<ShopCart>("ShopCart", pos);
			TweenRotation tilt = Go("ShopBagHolder", cart.transform, typeof(TweenRotation)).GetComponent<TweenRotation>();
			tilt.duration = 0.2f;
			tilt.enabled = false;
			return cart;
		}

		// ---- hair salon -----------------------------------------------------------------------------------

		/// <summary>J14: the shaver: held over a head it shaves the hair (above) or the beard (below) after 1.2 s.</summary>
		public static Shaver Shaver(Vector3 pos)
		{
			GameObject go = Prop("Shaver", pos, new Vector2(0.3f, 0.6f), typeof(GravityObject), typeof(AudioSource), typeof(AudioSource), typeof(Shaver));
			foreach (AudioSource a in go.GetComponents<AudioSource>()) a.clip = Clip("Shave");
			Go("Shaver1", go.transform, typeof(TweenLocalPosition)).GetComponent<TweenLocalPosition>().enabled = false;
			Go("SoundParticle", go.transform, typeof(ParticleSystem));
			Go("HairParticles", go.transform, typeof(ParticleSystem)).SetActive(false);
			go.GetComponent<Shaver>().m_Emotion = ExpressionType.Laugh;
			return go.GetComponent<Shaver>();
		}

		/// <summary>J14: scissors: pressed over a head they change the hairstyle after 1.5 s.</summary>
		public static Scizors Scizors(Vector3 pos)
		{
			GameObject go = Prop("Scizors", pos, new Vector2(0.3f, 0.6f), typeof(GravityObject), typeof(AudioSource), typeof(AudioSource), typeof(Scizors));
			foreach (AudioSource a in go.GetComponents<AudioSource>()) a.clip = Clip("Cut");
			Go("Scizors2", go.transform, typeof(TweenRotation)).GetComponent<TweenRotation>().enabled = false;
			Go("SoundParticle", go.transform, typeof(ParticleSystem));
			Go("HairParticles", go.transform, typeof(ParticleSystem)).SetActive(false);
			go.GetComponent<Scizors>().m_Emotion = ExpressionType.Wow;
			return go.GetComponent<Scizors>();
		}

		/// <summary>J14: hair spray: held left of a head it colours the hair (the HairTrigger it rays at).</summary>
		public static HairSpray Spray(Vector3 pos)
		{
			GameObject go = Prop("HairSpray", pos, new Vector2(0.3f, 0.6f), typeof(AudioSource), typeof(HairSpray));
			Go("Particle_spray", go.transform, typeof(ParticleSystem));
			HairSpray s = go.GetComponent<HairSpray>();
			s.m_Type = MountType.RightHand;
			s.m_Color = Color.magenta;
			s.m_CharacterLayer = 1 << HairLayer;
			return s;
		}

		/// <summary>J14: a hand-held hair dryer: held left of a head it blows the hair (Hair animator) and the eyes close.</summary>
		public static HairDryerMovable HandDryer(Vector3 pos)
		{
			GameObject go = Prop("HandDryer", pos, new Vector2(0.5f, 0.4f), typeof(AudioSource), typeof(HairDryerMovable));
			Go("Particle_flow", go.transform, typeof(ParticleSystem));
			HairDryerMovable d = go.GetComponent<HairDryerMovable>();
			d.m_Type = MountType.RightHand;
			d.m_SprayEmotion = ExpressionType.Smile;
			d.m_CharacterLayer = 1 << HairLayer;
			return d;
		}

		/// <summary>J14: seven beard shelves; the first holds a beard (BeardMount) to try on.</summary>
		public static BeardShelves BeardShelves(Vector3 pos)
		{
			GameObject go = Go("BeardShelves", Floor, typeof(BeardShelves));
			go.transform.position = pos;
			BeardShelves shelves = go.GetComponent<BeardShelves>();
			for (int i = 1; i <= 7; i++)
				Body("ShelfMustashes" + i, go.transform, pos + new Vector3(0.5f * (i - 1), 0f, 0f), new Vector2(0.4f, 0.4f), true, typeof(BeardShelf))
					.GetComponent<BeardShelf>().m_ShelvesController = shelves;
			BeardMount beard = Mount<BeardMount>("Beard", MountType.Beard, pos + new Vector3(-0.2f, 0.2f, 0f), new Vector3(0f, 0f, -0.1f));
			beard.gameObject.AddComponent<SpriteRenderer>().sprite = Blank; // the spray colours it
			beard.m_Shelves = shelves;
			beard.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			beard.transform.SetParent(go.transform.Find("ShelfMustashes1"), true);
			go.transform.Find("ShelfMustashes1").GetComponent<BeardShelf>().currentBeard = beard.gameObject;
			return shelves;
		}

		/// <summary>J14: a salon chair with a hood dryer; tapping the dryer lowers it and a seated character gets an afro.</summary>
		public static HairDryer ChairDryer(Vector3 pos)
		{
			ChairDryer chair = Seat<ChairDryer>("ChairDryer", pos);
			GameObject go = Body("HairDryer", chair.transform, pos + new Vector3(0f, 3f, 0f), new Vector2(0.8f, 0.6f), false, typeof(TweenLocalPosition), typeof(HairDryer));
			go.GetComponent<TweenLocalPosition>().enabled = false;
			Go("Particle", go.transform, typeof(ParticleSystem));
			Go("Particle2", go.transform, typeof(ParticleSystem));
			HairDryer d = go.GetComponent<HairDryer>();
			d.m_CanOrder = false;
			d.m_Chair = chair;
			d.m_LoweredPosition = go.transform.localPosition + new Vector3(0f, -0.8f, 0f);
			d.m_Sound = SoundType.PickPlastic;
			d.m_Emotion = ExpressionType.Wow;
			return d;
		}

		// ---- eating and drinking --------------------------------------------------------------------------

		/// <summary>J15: food (tag Food) a character eats when it is let go at the mouth, unless CanEatFood says no.</summary>
		public static CanEatFood Food(string name, Vector3 pos, bool eatable)
		{
			GameObject go = Prop(name, pos, new Vector2(0.3f, 0.3f), typeof(GravityObject), typeof(CanEatFood));
			go.tag = "Food";
			go.GetComponent<CanEatFood>().m_Eatable = eatable;
			return go.GetComponent<CanEatFood>();
		}

		/// <summary>J15: a full jug (FillableWater) that pours into a glass or a mouth it is held at; its PotWater sinks and rises.</summary>
		public static FillableWater Jug(Vector3 pos)
		{
			GameObject go = Prop("Jug", pos, new Vector2(0.4f, 0.5f), typeof(GravityObject), typeof(FillableWater));
			go.layer = 4;
			Sprite("PotWater", go.transform, new Vector3(0f, 0.1f, 0f));
			FillableWater w = go.GetComponent<FillableWater>();
			w.m_Full = new Vector3(0f, 0.1f, 0f);
			w.m_Value = 1f;
			w.m_CanGiveWater = true;
			w.m_Material = new Material(Shader.Find("Sprites/Default")) { color = Color.cyan };
			return w;
		}

		/// <summary>J15: an empty glass (FillableWaterGlass) that fills from a jug.</summary>
		public static FillableWaterGlass Glass(Vector3 pos)
		{
			GameObject go = Prop("Glass", pos, new Vector2(0.3f, 0.4f), typeof(Rigidbody2D), typeof(GravityObject), typeof(FillableWaterGlass));
			go.GetComponent<Rigidbody2D>().isKinematic = true;
			go.GetComponent<BoxCollider2D>().isTrigger = true;
			Go("PotWater", go.transform, typeof(MeshRenderer));
			FillableWaterGlass g = go.GetComponent<FillableWaterGlass>();
			g.m_CanRecieveWater = true;
			return g;
		}

		/// <summary>J15: a teapot that pours tea into a FillableWater below its spout while held.</summary>
		public static TeaPot TeaPot(Vector3 pos)
		{
			TeaPot t = Prop("TeaPot", pos, new Vector2(0.5f, 0.4f), typeof(TeaPot)).GetComponent<TeaPot>();
			Go("Particle", t.transform, new Vector3(0.3f, -0.1f, 0f), typeof(ParticleSystem));
			t.m_Color = new Color(0.6f, 0.3f, 0.1f);
			t.m_MaskWater = 1 << 4;
			return t;
		}
	}
}
