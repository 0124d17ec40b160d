using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for the rest of J18-J19 (shop bag, broom, fire extinguisher, ball, puck, click toys, van,
	/// moving decorations, rope and hoop, party popper and bubbles) and the rest of J20 (violin, clapper). Built after the scene's tweens are stopped, so each shown prop's tweens are stopped here.</summary>
	public static class ToyProps
	{
		/// <summary>Layer of the ice the puck slides on without turning over.</summary>
		public const int IceLayer = 9;

		public static void Place()
		{
			Transform f1 = Scenes.Floors[1].transform, f2 = Scenes.Floors[2].transform, f3 = Scenes.Floors[3].transform;
			// Floor 1, right of the belt: a shopper with a bag, a cereal box, the broom with litter; the rope and hoop on hooks.
			ThingProps.Musician(f1, 1, new Vector3(10f, 1f, 0f)).name = "Shopper";
			ShopBag(f1, new Vector3(8.5f, 1f, 0f));
			ThingProps.Item("Cereal", f1, new Vector3(11.5f, 1f, 0f), 0.4f, 0.6f, typeof(GravityObject));
			Broom(f1, new Vector3(12.5f, 1f, 0f));
			for (int i = 0; i < 2; i++) ThingProps.Item("Fallen", f1, new Vector3(13.4f + 0.5f * i, 1f, 0f), 0.3f, 0.4f);
			Rider(f1, "JumpRope", new Vector3(12f, 4f, 0f), typeof(RopeJump)).m_AnimationStateName = "Jump";
			Rider(f1, "HulaHoop", new Vector3(13.5f, 4f, 0f), typeof(Circle)).m_AnimationStateName = "Hula";
			// Floor 1, by the wallet: the ice with a puck; up on the wall: the moving decorations.
			Puck(f1, new Vector3(1.5f, 1f, 0f));
			Decorations(f1, new Vector3(8f, 6f, 0f));
			BackgroundCars(f1, new Vector3(5f, 8.5f, 0f));
			// Floor 3, up on the left: the click toys and the van; up on the right: the extinguisher and the hoop.
			Van(f3, new Vector3(-12.5f, 4.5f, 0f));
			Sign(f3, new Vector3(-10.5f, 4.5f, 0f));
			StarButton(f3, new Vector3(-9f, 4.5f, 0f));
			Spring(f3, new Vector3(-7.5f, 4.5f, 0f));
			Horn(f3, new Vector3(-6f, 4.5f, 0f));
			Popper(f3, new Vector3(-4.5f, 4.5f, 0f));
			BubbleBlower(f3, new Vector3(-3f, 4.5f, 0f));
			Extinguisher(f3, new Vector3(11f, 4f, 0f));
			Basket(f3, new Vector3(13f, 5.5f, 0f));
			ThingProps.Item("Ball", f3, new Vector3(12.5f, 1f, 0f), 0.4f, 0.4f, typeof(GravityObject));
			// Floor 2, between the microphone and the band: the violin and the clapper.
			Violin(f2, 2, new Vector3(10.3f, 1f, 0f));
			Clapper(f2, 2, new Vector3(11f, 1f, 0f));
		}

		static GameObject Pic(string name, Transform parent, Vector3 pos, params System.Type[] comps)
		{
			GameObject go = Go(name, parent, pos, typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			foreach (System.Type t in comps) go.AddComponent(t);
			return go;
		}

		/// <summary>An object a tap reaches: a box collider of w x h standing on the pivot, then the components (their ordering off).</summary>
		static GameObject Clickable(string name, Transform parent, Vector3 pos, float w, float h, params System.Type[] comps)
		{
			GameObject go = Pic(name, parent, pos);
			ThingProps.Box(go, w, h);
			foreach (System.Type t in comps) go.AddComponent(t);
			foreach (OrderedObject o in go.GetComponents<OrderedObject>()) o.m_CanOrder = false;
			return go;
		}

		// ---- J18 ------------------------------------------------------------------------------------------

		/// <summary>A shopping bag (ShopCart with ArmsUpMount): its handle (ShopBagHolder) turns up while carried, and stays up
		/// in the hands of a character it is given to.</summary>
		public static ShopCart ShopBag(Transform parent, Vector3 pos)
		{
			GameObject bag = ThingProps.Item("ShopBag", parent, pos, 0.5f, 0.5f, false, typeof(ShopCart), typeof(ArmsUpMount));
			bag.GetComponent<ArmsUpMount>().m_Type = MountType.BothHands;
			bag.GetComponent<ArmsUpMount>().m_Position = new Vector3(0f, 0.3f, 0.1f); // in front of the body (ArmsUpMount turns z round)
			TweenRotation handle = Go("ShopBagHolder", bag.transform, new Vector3(0f, 0.5f, 0f), typeof(TweenRotation)).GetComponent<TweenRotation>();
			handle.duration = 0.2f;
			StopTweens(bag);
			bag.SetActive(true);
			return bag.GetComponent<ShopCart>();
		}

		// ---- J19 ------------------------------------------------------------------------------------------

		/// <summary>A broom (Broom): it swishes while moved and each pass over a piece of litter ("Fallen") fades it.</summary>
		public static Broom Broom(Transform parent, Vector3 pos)
		{
			GameObject b = ThingProps.Item("Broom", parent, pos, 0.3f, 1.2f, false, typeof(AudioSource), typeof(GravityObject), typeof(Broom));
			b.GetComponent<AudioSource>().clip = Clip("Sweep");
			b.GetComponent<AudioSource>().loop = true;
			b.SetActive(true);
			return b.GetComponent<Broom>();
		}

		/// <summary>A hockey puck (RotateOnGroundHockey) that turns over where it lands, except on the ice; a press stands it up again.</summary>
		public static RotateOnGroundHockey Puck(Transform parent, Vector3 pos)
		{
			GameObject ice = Go("Ice", parent, pos);
			ice.layer = IceLayer;
			ThingProps.Box(ice, 2f, 0.1f, false);
			GameObject p = ThingProps.Item("Puck", parent, pos + new Vector3(0f, 0.1f, 0f), 0.4f, 0.2f, false, typeof(GravityObject), typeof(RotateOnGroundHockey));
			p.GetComponent<GravityObject>().m_Mask = (1 << 8) | (1 << IceLayer);
			RotateOnGroundHockey puck = p.GetComponent<RotateOnGroundHockey>();
			puck.m_LayerMask = 1 << IceLayer;
			puck.m_Rotation = new Vector3(0f, 0f, 90f);
			puck.m_RotateBack = true;
			p.SetActive(true);
			return puck;
		}

		/// <summary>A fan (Rotate), a wheel (RotatingElement), a growing sign (ScaleTarget), a turning poster (ScaleByAngle) and a
		/// scrolling screen (MaterialOffsetAnimation).</summary>
		public static GameObject Decorations(Transform parent, Vector3 pos)
		{
			GameObject d = Go("Decorations", parent, pos);
			Rotate fan = Pic("Fan", d.transform, Vector3.zero, typeof(Rotate)).GetComponent<Rotate>();
			fan.m_SpeedY = 0f;
			fan.m_SpeedZ = 90f;
			Pic("Wheel", d.transform, new Vector3(1.5f, 0f, 0f), typeof(RotatingElement)).GetComponent<RotatingElement>().m_Speed = -180f;
			ScaleTarget grow = Pic("GrowingSign", d.transform, new Vector3(3f, 0f, 0f), typeof(ScaleTarget)).GetComponent<ScaleTarget>();
			grow.transform.localScale = Vector3.one * 0.5f;
			grow.m_Target = 1.5f;
			grow.m_Speed = 0.5f;
			Pic("Poster", d.transform, new Vector3(4.5f, 0f, 0f), typeof(ScaleByAngle)).transform.localEulerAngles = new Vector3(0f, 60f, 0f);
			MaterialOffsetAnimation screen = Go("Screen", d.transform, new Vector3(6f, 0f, 0f), typeof(MeshRenderer), typeof(MaterialOffsetAnimation)).GetComponent<MaterialOffsetAnimation>();
			screen.m_XSpeed = 0.4f;
			return d;
		}

		/// <summary>A road far behind (BackgroundCars): now and then one of its three cars drives to the Destination and goes.</summary>
		public static BackgroundCars BackgroundCars(Transform parent, Vector3 pos)
		{
			GameObject road = Go("BackgroundRoad", parent, pos);
			Go("Destination", road.transform, new Vector3(9.5f, 0f, 0f));
			for (int i = 1; i <= 3; i++)
				Pic("BGCar" + i, road.transform, Vector3.zero, typeof(TweenPosition)).GetComponent<TweenPosition>().duration = 3f;
			StopTweens(road);
			return road.AddComponent<BackgroundCars>();
		}

		/// <summary>A toy van (CarBackdoors): a tap on it or a press on its BackDoors opens or shuts them; its hold (Collider) is open only then.</summary>
		public static CarBackdoors Van(Transform parent, Vector3 pos)
		{
			GameObject v = Clickable("Van", parent, pos, 1.2f, 0.8f, typeof(AudioSource));
			GameObject doors = Clickable("BackDoors", v.transform, new Vector3(0.8f, 0f, 0f), 0.3f, 0.8f, typeof(TweenRotation), typeof(InteractableObject));
			doors.GetComponent<TweenRotation>().duration = 0.3f;
			ThingProps.Box(Go("Collider", v.transform), 1f, 0.6f).enabled = false;
			StopTweens(v);
			CarBackdoors van = v.AddComponent<CarBackdoors>();
			van.m_CanOrder = false;
			van.m_OpenSound = Clip("VanOpen");
			van.m_CloseSound = Clip("VanClose");
			return van;
		}

		/// <summary>A shop sign (SwitchSpriteOnClick) that lights for a second on a tap.</summary>
		public static SwitchSpriteOnClick Sign(Transform parent, Vector3 pos)
		{
			SwitchSpriteOnClick s = Clickable("Sign", parent, pos, 0.8f, 0.8f, typeof(SwitchSpriteOnClick)).GetComponent<SwitchSpriteOnClick>();
			s.m_IdleSprite = Blank;
			s.m_ClickedSprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
			s.m_DeactivateTime = 1f;
			return s;
		}

		/// <summary>A button (EnableObjectOnClick) that shows a star for a second; the star pops in (its tween rewinds when hidden, ResetTween).</summary>
		public static EnableObjectOnClick StarButton(Transform parent, Vector3 pos)
		{
			EnableObjectOnClick b = Clickable("StarButton", parent, pos, 0.6f, 0.6f, typeof(EnableObjectOnClick)).GetComponent<EnableObjectOnClick>();
			GameObject star = Pic("Star", b.transform, new Vector3(0f, 1.2f, 0f), typeof(TweenScale), typeof(ResetTween)).Inactive();
			TweenScale pop = star.GetComponent<TweenScale>();
			pop.from = Vector3.zero;
			pop.duration = 0.3f;
			b.m_Target = star;
			b.m_DeactivateTime = 1f;
			return b;
		}

		/// <summary>A spring toy (EnableTweenOnClick) that bounces from the start on each tap.</summary>
		public static EnableTweenOnClick Spring(Transform parent, Vector3 pos)
		{
			GameObject s = Clickable("Spring", parent, pos, 0.6f, 0.8f, typeof(TweenScale));
			TweenScale bounce = s.GetComponent<TweenScale>();
			bounce.from = new Vector3(1f, 0.5f, 1f);
			bounce.duration = 0.4f;
			StopTweens(s);
			EnableTweenOnClick e = s.AddComponent<EnableTweenOnClick>();
			e.m_CanOrder = false;
			return e;
		}

		/// <summary>A horn (SoundDownObject) that sounds as soon as it is pressed.</summary>
		public static SoundDownObject Horn(Transform parent, Vector3 pos)
		{
			GameObject h = Clickable("Horn", parent, pos, 0.6f, 0.6f, typeof(AudioSource));
			h.GetComponent<AudioSource>().clip = Clip("Horn");
			SoundDownObject s = h.AddComponent<SoundDownObject>();
			s.m_CanOrder = false;
			return s;
		}

		/// <summary>A fire extinguisher (tagged FireExtinguisher) in its wall holder: held, it sprays and tilts its nozzle; let go
		/// in the holder, it goes back to its place.</summary>
		public static FireExtinguisher Extinguisher(Transform parent, Vector3 pos)
		{
			GameObject holder = Go("FireExtinguisherHolder", parent, pos, typeof(FireExtinguisherHolder));
			holder.layer = 2;
			ThingProps.Box(holder, 1f, 1f);
			GameObject e = ThingProps.Item("FireExtinguisher", parent, pos, 0.4f, 0.8f, false, typeof(AudioSource), typeof(TweenPosition));
			e.tag = "FireExtinguisher";
			e.GetComponent<AudioSource>().clip = Clip("Spray");
			e.GetComponent<TweenPosition>().duration = 0.4f;
			GameObject nozzle = Go("Fire_Extinguisher1", e.transform, new Vector3(0f, 0.7f, 0f), typeof(TweenRotation));
			nozzle.GetComponent<TweenRotation>().duration = 0.2f;
			Go("Particles", nozzle.transform, typeof(ParticleSystem));
			StopTweens(e);
			e.AddComponent<FireExtinguisher>();
			e.SetActive(true);
			return e.GetComponent<FireExtinguisher>();
		}

		/// <summary>A basketball hoop (BacketBall): a small thing let go in it drops through the Target and the net swings.</summary>
		public static BacketBall Basket(Transform parent, Vector3 pos)
		{
			GameObject b = Go("Basketball", parent, pos);
			ThingProps.Box(b, 1f, 0.5f);
			Go("Target", b.transform, new Vector3(0f, -0.4f, 0f));
			GameObject board = Pic("Basketball2", b.transform, Vector3.zero, typeof(TweenScale));
			board.GetComponent<TweenScale>().to = new Vector3(1.1f, 1f, 1f);
			GameObject net = Pic("BasketballNet", board.transform, new Vector3(0f, -0.2f, 0f), typeof(TweenScale));
			net.GetComponent<TweenScale>().from = new Vector3(1f, 0.6f, 1f);
			StopTweens(b);
			return b.AddComponent<BacketBall>();
		}

		/// <summary>A self-animating thing a character wears on its body (RopeJump's rope with its two particles, Circle's hoop).</summary>
		public static SelfAnimating Rider(Transform parent, string name, Vector3 pos, System.Type kind)
		{
			GameObject r = ThingProps.Item(name, parent, pos, 0.6f, 0.3f, false, typeof(AudioSource), typeof(Animator), kind);
			r.GetComponent<AudioSource>().clip = Clip(name + "Loop");
			r.GetComponent<AudioSource>().loop = true;
			if (kind == typeof(RopeJump)) for (int i = 1; i <= 2; i++) Go("Particle" + i, r.transform, typeof(ParticleSystem)).SetActive(false);
			SelfAnimating s = r.GetComponent<SelfAnimating>();
			s.m_Type = MountType.Body;
			s.m_LockAnimation = true;
			r.SetActive(true);
			return s;
		}

		/// <summary>A party popper (EnableObjectOnClick): a tap shows its confetti, which hides itself after half a second (DeactivateAfterDelay).</summary>
		public static EnableObjectOnClick Popper(Transform parent, Vector3 pos)
		{
			EnableObjectOnClick p = Clickable("Popper", parent, pos, 0.6f, 0.6f, typeof(EnableObjectOnClick)).GetComponent<EnableObjectOnClick>();
			p.m_Target = Go("Confetti", p.transform, new Vector3(0f, 1f, 0f), typeof(ParticleSystem), typeof(DeactivateAfterDelay)).Inactive();
			p.m_Target.GetComponent<DeactivateAfterDelay>().m_Delay = 0.5f;
			return p;
		}

		/// <summary>A bubble blower (EnableObjectOnClick): a tap lets out its bubbles, which are gone for good after a second (DestroyAfterDelay).</summary>
		public static EnableObjectOnClick BubbleBlower(Transform parent, Vector3 pos)
		{
			EnableObjectOnClick b = Clickable("BubbleBlower", parent, pos, 0.6f, 0.6f, typeof(EnableObjectOnClick)).GetComponent<EnableObjectOnClick>();
			b.m_Target = Go("Bubbles", b.transform, new Vector3(0f, 1f, 0f), typeof(ParticleSystem), typeof(DestroyAfterDelay)).Inactive();
			return b;
		}

		// ---- J20 ------------------------------------------------------------------------------------------

		/// <summary>An instrument a character holds in its right hand (in front of it), playing its loop in time with the band (state name, looping clip).</summary>
		static T Instrument<T>(string name, Transform parent, int floor, Vector3 pos, string state) where T : InstrumentMount
		{
			GameObject go = ThingProps.Item(name, parent, pos, 0.6f, 0.4f, false, typeof(AudioSource), typeof(T));
			T m = go.GetComponent<T>();
			m.m_PFloor = floor;
			m.m_Type = MountType.Instrument;
			m.m_HandType = MountToOtherHand.HandType.Right;
			m.m_Position = new Vector3(0f, 0f, -0.1f);
			m.m_AnimationStateName = state;
			m.m_MusicSound = Clip(name + "Loop", 2f);
			m.m_ClickSound = Clip(name + "Click", 0.2f);
			return m;
		}

		/// <summary>A violin (Violin): in a character's right hand it plays, with its bow (Stick) in the left.</summary>
		public static Violin Violin(Transform parent, int floor, Vector3 pos)
		{
			Violin v = Instrument<Violin>("Violin", parent, floor, pos, "Violin");
			Pic("Stick", v.transform, new Vector3(0.3f, 0.2f, 0f)).SetActive(false);
			v.m_StickTransform = new TransformStruct { m_Position = new Vector3(0f, -0.1f, 0f), m_Rotation = new Vector3(0f, 0f, 45f), m_Scale = Vector3.one };
			v.gameObject.SetActive(true);
			return v;
		}

		/// <summary>A clapper (ClapperMount): in a character's right hand it claps, its other half (its first child) in the left.</summary>
		public static ClapperMount Clapper(Transform parent, int floor, Vector3 pos)
		{
			ClapperMount c = Instrument<ClapperMount>("Clapper", parent, floor, pos, "Clapping");
			Pic("Clap", c.transform, new Vector3(0.15f, 0.2f, 0f));
			c.m_MountPosition = new Vector3(0f, -0.1f, 0f);
			c.m_MountRotation = new Vector3(0f, 0f, 180f);
			c.gameObject.SetActive(true);
			return c;
		}
	}
}
