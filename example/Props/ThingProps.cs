using System;
using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J16-J22 (kitchen, dispensers, shop and money, toggles and moving props, music, photo booth, sounds and particles).
	/// Each builder makes one prop with just the children, colliders, layers and fields its scripts look up; items stand with their
	/// pivot on the ground (local y 1 of a floor). Placed after the scene's tweens are stopped, so the hidden templates that
	/// dispensers clone keep their tweens on, as saved in the game's scenes; every shown prop's tweens wait stopped.</summary>
	public static class ThingProps
	{
		/// <summary>Layer of the glasses and cups that spouts look for (their water mask).</summary>
		public const int GlassLayer = 4;

		public static void Place()
		{
			Transform f0 = Scenes.Floors[0].transform, f1 = Scenes.Floors[1].transform, f2 = Scenes.Floors[2].transform, f3 = Scenes.Floors[3].transform;
			// Floor 0: the kitchen on the left, the dispensers on the right.
			CoffeeMachine(f0, new Vector3(-12f, 1f, 0f));
			JuiceMachine(f0, new Vector3(-9f, 1f, 0f));
			Glass("Glass", f0, new Vector3(-9f, 1f, 0f));
			Food("Orange", "Fruit", f0, new Vector3(-7f, 1f, 0f), new Color(1f, 0.5f, 0f));
			FruitBox(f0, new Vector3(4f, 1f, 0f));
			GiftMachine(f0, new Vector3(7f, 1f, 0f));
			RecyclingBin(f0, new Vector3(11f, 1f, 0f));
			// Floor 1: the shop.
			CashRegister(f1, new Vector3(-11f, 1f, 0f));
			Item("Milk", f1, new Vector3(-8.5f, 1f, 0f), 0.3f, 0.6f, typeof(GravityObject), typeof(PriceObject)).GetComponent<PriceObject>().m_Price = 2.49f;
			Atm(f1, new Vector3(-5f, 1f, 0f));
			Wallet(f1, new Vector3(-2f, 2f, -40f));
			Belt(f1, new Vector3(6f, 1f, 0f));
			// Floor 2: the band, right of the character.
			Drums(f2, 2, new Vector3(6f, 1f, 0f));
			Microphone(f2, 2, new Vector3(9f, 1f, 0f));
			Musician(f2, 2, new Vector3(12f, 1f, 0f));
			Musician(f2, 2, new Vector3(13.5f, 1f, 0f));
			Synthesizer(f2, new Vector3(7.5f, 4f, 0f));
			// Floor 3: toggles on the left, the photo booth and the car on the right.
			Lamp(f3, new Vector3(-13f, 1f, 0f));
			Cupboard(f3, new Vector3(-10.5f, 1f, 0f));
			Door(f3, new Vector3(-8f, 1f, 0f));
			Curtains(f3, new Vector3(-5.5f, 1f, 0f));
			DiscoBall(f3, new Vector3(-3f, 7f, 0f));
			Bell(f3, new Vector3(-1f, 1f, 0f));
			PhotoCamera(f3, new Vector3(2.5f, 1f, 0f));
			PhotoBackground(f3, new Vector3(5f, 1f, 0f));
			Car(f3, new Vector3(8f, 1f, 0f));
		}

		// ---- makers ---------------------------------------------------------------------------------------

		/// <summary>A box collider of w x h standing on the pivot (a trigger unless told).</summary>
		public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = true)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(w, h);
			box.offset = new Vector2(0f, h / 2f);
			box.isTrigger = trigger;
			return box;
		}

		static GameObject Pic(string name, Transform parent, Vector3 pos, params Type[] comps)
		{
			GameObject go = Go(name, parent, pos, typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			foreach (Type t in comps) go.AddComponent(t);
			return go;
		}

		/// <summary>A draggable thing: bottom, picture, trigger collider and kinematic body, then the game's components in order
		/// (the first InteractableObject holds the handlers others register). Built hidden, shown unless it is a template.</summary>
		public static GameObject Item(string name, Transform parent, Vector3 pos, float w, float h, params Type[] comps) { return Item(name, parent, pos, w, h, true, comps); }

		public static GameObject Item(string name, Transform parent, Vector3 pos, float w, float h, bool shown, params Type[] comps)
		{
			GameObject go = Go(name, parent, pos).Inactive();
			go.AddComponent<ObjectBottom>().m_Width = w;
			go.AddComponent<SpriteRenderer>().sprite = Blank;
			Box(go, w, h);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			foreach (Type t in comps) go.AddComponent(t);
			go.SetActive(shown);
			return go;
		}

		/// <summary>A glass or cup the spouts fill: its water ("PotWater") rises to m_Full.</summary>
		public static GameObject Glass(string name, Transform parent, Vector3 pos, bool shown = true, params Type[] extra)
		{
			Type[] comps = new Type[2 + extra.Length];
			comps[0] = typeof(GravityObject);
			comps[1] = typeof(FillableWater);
			extra.CopyTo(comps, 2);
			GameObject g = Item(name, parent, pos, 0.4f, 0.5f, false, comps);
			g.layer = GlassLayer;
			Pic("PotWater", g.transform, Vector3.zero);
			g.GetComponent<FillableWater>().m_Full = new Vector3(0f, 0.4f, 0f);
			g.SetActive(shown);
			return g;
		}

		/// <summary>A food item with a tag (Fruit, Food, Money...) and the colour machines take from it.</summary>
		public static GameObject Food(string name, string tag, Transform parent, Vector3 pos, Color color)
		{
			GameObject g = Item(name, parent, pos, 0.4f, 0.4f, typeof(GravityObject), typeof(ObjectColor));
			g.tag = tag;
			g.GetComponent<ObjectColor>().m_Color = color;
			return g;
		}

		/// <summary>A machine whose collider stands on its pivot, or is centred on it (those that take things within a unit of it).</summary>
		static T Machine<T>(string name, Transform parent, Vector3 pos, float w, float h, bool centred = false) where T : Component
		{
			GameObject go = Go(name, parent, pos, typeof(ObjectBottom));
			if (centred) Box(go, w, h).offset = Vector2.zero;
			else Box(go, w, h);
			return go.AddComponent<T>();
		}

		// ---- J16 kitchen ----------------------------------------------------------------------------------

		/// <summary>Coffee machine: the button (CoffeBoxButton) sends a hidden cup template out under the spout and fills it.</summary>
		public static GameObject CoffeeMachine(Transform parent, Vector3 pos)
		{
			GameObject m = Go("CoffeMashine", parent, pos, typeof(Animation));
			Go("Particle", m.transform, new Vector3(0f, 0.9f, 0f), typeof(ParticleSystem));
			GameObject cup = Glass("CoffeCupReference", m.transform, new Vector3(0f, 0.6f, 0f), false, typeof(TweenLocalPosition));
			cup.GetComponent<GravityObject>().m_CanDrag = false;
			TweenLocalPosition slide = cup.GetComponent<TweenLocalPosition>();
			slide.from = new Vector3(0f, 0.6f, 0f);
			slide.to = Vector3.zero;
			slide.duration = 0.5f;
			GameObject b = Go("Button", m.transform, new Vector3(0.6f, 1.6f, 0f));
			Box(b, 0.4f, 0.4f);
			CoffeBoxButton button = b.AddComponent<CoffeBoxButton>();
			button.m_OnPosition = new Vector3(0.65f, 1.6f, 0f);
			button.m_Color = new Color(0.4f, 0.25f, 0.1f);
			button.m_MaskWater = 1 << GlassLayer;
			button.m_CanOrder = false;
			return m;
		}

		/// <summary>Juice machine: fruit released over it goes in, and juice in the fruit's colour pours into a glass below.</summary>
		public static JuiceMashine JuiceMachine(Transform parent, Vector3 pos)
		{
			JuiceMashine j = Machine<JuiceMashine>("JuiceMashine", parent, pos + new Vector3(0f, 1.1f, 0f), 1.2f, 2.2f, true);
			Go("Particle", j.transform, new Vector3(0f, -0.2f, 0f), typeof(ParticleSystem));
			Go("MovePosition", j.transform, new Vector3(0f, 1f, 0f));
			Go("MovePosition2", j.transform, new Vector3(0f, 0.3f, 0f));
			Go("Pivot", j.transform, typeof(Animator));
			j.m_MaskWater = 1 << GlassLayer;
			j.m_SoundWork = SoundType.JuiceMashine;
			j.m_SoundRun = SoundType.WaterPour;
			return j;
		}

		// ---- J17 dispensers and containers ----------------------------------------------------------------

		/// <summary>A fruit box (ObjectInstanceLimiter, at most 3 taken) holding an apple that leaves a copy when taken.</summary>
		public static ObjectInstanceLimiter FruitBox(Transform parent, Vector3 pos)
		{
			ObjectInstanceLimiter box = Go("FruitBox", parent, pos, typeof(ObjectInstanceLimiter)).GetComponent<ObjectInstanceLimiter>();
			box.m_MaxCount = 3;
			GameObject apple = Item("Apple", box.transform, Vector3.zero, 0.4f, 0.4f, false, typeof(ObjectInstanceCreator), typeof(GravityObject));
			apple.tag = "Fruit";
			apple.GetComponent<GravityObject>().m_UseGravity = false;
			apple.GetComponent<GravityObject>().EnableOrder(false);
			apple.SetActive(true);
			return box;
		}

		public static RecyclingBin RecyclingBin(Transform parent, Vector3 pos)
		{
			RecyclingBin bin = Machine<RecyclingBin>("RecyclingBin", parent, pos + new Vector3(0f, 0.6f, 0f), 1f, 1.2f, true);
			Go("MovePosition", bin.transform, new Vector3(0f, 0.9f, 0f));
			Go("MovePosition2", bin.transform, Vector3.zero);
			return bin;
		}

		/// <summary>Gift machine: a thing released over it is wrapped in a copy of its hidden gift box, which rides out on the track.</summary>
		public static GiftMashine GiftMachine(Transform parent, Vector3 pos)
		{
			GiftMashine m = Machine<GiftMashine>("GiftMashine", parent, pos, 1.4f, 2f);
			m.gameObject.AddComponent<Animator>();
			m.m_Offsets = new[] { Vector3.zero, new Vector3(0.4f, 0f, 0f) };
			Go("MovePosition", m.transform, new Vector3(0f, 1.2f, 0f));
			Go("Track", m.transform, typeof(MeshRenderer), typeof(MaterialOffsetAnimation)).GetComponent<MaterialOffsetAnimation>().enabled = false;
			GameObject gift = Item("GiftBox", m.transform, new Vector3(0f, 0.5f, 0f), 0.5f, 0.5f, false, typeof(GiftBox), typeof(ArmsUpMount), typeof(TweenLocalPosition));
			Pic("Ribbon", gift.transform, Vector3.zero);
			Go("Particle_flow", gift.transform, typeof(ParticleSystem)).SetActive(false);
			gift.GetComponent<GiftBox>().m_BoxColors = new[] { Color.red, Color.blue, Color.green };
			TweenLocalPosition ride = gift.GetComponent<TweenLocalPosition>();
			ride.from = new Vector3(0f, 0.5f, 0f);
			ride.to = new Vector3(1.3f, 0f, 0f);
			ride.duration = 0.8f;
			ride.enabled = false;
			return m;
		}

		// ---- J18 shop and money ---------------------------------------------------------------------------

		/// <summary>Cash register (Cash) with its drawer (CashDrawer), price display and beep light.</summary>
		public static Cash CashRegister(Transform parent, Vector3 pos)
		{
			Cash cash = Go("CashRegister", parent, pos).AddComponent<Cash>();
			BoxCollider2D body = Box(cash.gameObject, 1.2f, 1.2f);
			body.offset = new Vector2(0f, 1.2f);
			cash.m_CanOrder = false;
			Go("Text", cash.transform, new Vector3(0f, 1.5f, 0f), typeof(TextMesh));
			// The beep light's tween is left on, as saved: it plays when the light is shown.
			TweenScale light = Go("Light", cash.transform, new Vector3(0f, 1.9f, 0f), typeof(TweenScale)).Inactive().GetComponent<TweenScale>();
			light.to = Vector3.one * 1.3f;
			light.duration = 0.3f;
			GameObject d = Go("Drawer", cash.transform, new Vector3(0f, 0.1f, 0f), typeof(TweenLocalPosition));
			Box(d, 1.2f, 0.6f);
			Go("Reference", d.transform, new Vector3(0f, 0.2f, -0.1f));
			TweenLocalPosition slide = d.GetComponent<TweenLocalPosition>();
			slide.from = new Vector3(0f, 0.1f, 0f);
			slide.to = new Vector3(0.9f, 0.1f, 0f);
			slide.duration = 0.3f;
			CashDrawer drawer = d.AddComponent<CashDrawer>();
			drawer.m_CanOrder = false;
			cash.m_CashDrawer = drawer;
			slide.enabled = false;
			return cash;
		}

		/// <summary>ATM: a tap prints a banknote (a copy of its hidden "Money", tagged Money) that stacks on a wallet.</summary>
		public static ATM Atm(Transform parent, Vector3 pos)
		{
			ATM atm = Machine<ATM>("ATM", parent, pos, 1f, 2f);
			atm.m_Sound = SoundType.ATM;
			Go("Text", atm.transform, new Vector3(0f, 1.6f, 0f), typeof(TextMesh));
			GameObject note = Item("Money", atm.transform, new Vector3(0.9f, 0.6f, 0f), 0.5f, 0.25f, false, typeof(MoneyMountOnly), typeof(GravityObject));
			note.tag = "Money";
			MoneyMountOnly mount = note.GetComponent<MoneyMountOnly>();
			mount.m_Sprites = new[] { Blank };
			mount.m_AvailableTags.Add("Wallet");
			mount.m_Position = new Vector3(0f, 0.05f, -0.01f);
			return atm;
		}

		/// <summary>A wallet banknotes stack on (its own MoneyMountOnly keeps the count); it lies in front of the shop.</summary>
		public static GameObject Wallet(Transform parent, Vector3 pos)
		{
			GameObject w = Item("Wallet", parent, pos, 0.8f, 0.8f, false, typeof(MoneyMountOnly), typeof(GravityObject));
			w.tag = "Wallet";
			w.GetComponent<MoneyMountOnly>().m_Sprites = new[] { Blank };
			w.GetComponent<GravityObject>().m_UseGravity = false;
			w.GetComponent<GravityObject>().EnableOrder(false);
			w.SetActive(true);
			return w;
		}

		/// <summary>Checkout belt (TriggerDrag): things left on it slide left.</summary>
		public static TriggerDrag Belt(Transform parent, Vector3 pos)
		{
			return Machine<TriggerDrag>("Belt", parent, pos, 3f, 0.4f);
		}

		// ---- J19 toggles and moving props -----------------------------------------------------------------

		public static ToggleLamp Lamp(Transform parent, Vector3 pos)
		{
			ToggleLamp lamp = Machine<ToggleLamp>("Lamp", parent, pos, 0.6f, 1.8f);
			lamp.m_Target = Pic("Light", lamp.transform, new Vector3(0f, 1.8f, 0f)).Inactive();
			return lamp;
		}

		/// <summary>A cupboard whose drawer (Drawer) slides out with its contents (HoldParent) on a tap.</summary>
		public static Drawer Cupboard(Transform parent, Vector3 pos)
		{
			GameObject c = Go("Cupboard", parent, pos);
			GameObject d = Go("Drawer", c.transform, new Vector3(0f, 0.5f, 0f), typeof(AudioSource), typeof(TweenLocalPosition));
			Box(d, 1.2f, 0.5f);
			d.GetComponent<TweenLocalPosition>().duration = 0.4f;
			Go("HoldParent", d.transform).SetActive(false);
			Drawer drawer = d.AddComponent<Drawer>();
			drawer.m_OpenPosition = new Vector3(0.8f, 0.5f, 0f);
			drawer.m_OpenSound = Clip("DrawerOpen");
			drawer.m_CloseSound = Clip("DrawerClose");
			drawer.m_CanOrder = false;
			StopTweens(c);
			return drawer;
		}

		public static ToggleDoors Door(Transform parent, Vector3 pos)
		{
			GameObject d = Go("Door", parent, pos, typeof(TweenRotation));
			Box(d, 1f, 2.2f);
			d.GetComponent<TweenRotation>().duration = 0.4f;
			ToggleDoors doors = d.AddComponent<ToggleDoors>();
			doors.m_OpenRotation = new Vector3(0f, 80f, 0f);
			doors.m_CanOrder = false;
			StopTweens(d);
			return doors;
		}

		public static Curtains Curtains(Transform parent, Vector3 pos)
		{
			GameObject c = Go("Curtains", parent, pos, typeof(AudioSource), typeof(TweenScale));
			Box(c, 1.5f, 2.5f);
			c.GetComponent<TweenScale>().duration = 0.4f;
			Curtains curtains = c.AddComponent<Curtains>();
			curtains.m_ShrinkedScale = new Vector3(0.3f, 1f, 1f);
			curtains.m_GroundCollider = Go("Sill", c.transform, new Vector3(0f, 1.2f, 0f));
			Ground(curtains.m_GroundCollider, 1.5f);
			curtains.m_OpenSound = Clip("CurtainsOpen");
			curtains.m_CloseSound = Clip("CurtainsClose");
			curtains.m_CanOrder = false;
			StopTweens(c);
			return curtains;
		}

		static void Ground(GameObject go, float w)
		{
			go.layer = 8;
			Box(go, w, 0.2f, false);
		}

		/// <summary>Disco ball: a tap switches its light (Rotate, material colour, rays) on or off.</summary>
		public static DiscoBallClick DiscoBall(Transform parent, Vector3 pos)
		{
			DiscoBallClick ball = Machine<DiscoBallClick>("DiscoBall", parent, pos, 0.8f, 0.8f);
			ball.m_CanOrder = false;
			ball.m_EnabledColor = Color.white;
			ball.m_DisabledColor = Color.gray;
			ball.m_Light = Go("Light", ball.transform, typeof(Rotate), typeof(MeshRenderer));
			for (int i = 1; i <= 3; i++) Pic("Ray" + i, ball.m_Light.transform, Vector3.zero);
			return ball;
		}

		/// <summary>A bell (SoundObject) that rings its own clip on a tap.</summary>
		public static SoundObject Bell(Transform parent, Vector3 pos)
		{
			GameObject b = Go("Bell", parent, pos, typeof(AudioSource));
			Box(b, 0.6f, 0.6f);
			b.GetComponent<AudioSource>().clip = Clip("Bell");
			SoundObject s = b.AddComponent<SoundObject>();
			s.m_CanOrder = false;
			return s;
		}

		/// <summary>A toy car (MoveCar) that drives 5 units a tap towards its destination and turns back there; its wheels spin while it drives.</summary>
		public static MoveCar Car(Transform parent, Vector3 pos)
		{
			GameObject c = Go("Car", parent, pos, typeof(TweenPosition), typeof(ObjectBottom));
			BoxCollider2D box = c.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1.4f, 0.8f);
			box.offset = new Vector2(0f, 0.4f);
			foreach (float x in new[] { -0.4f, 0.4f }) Go("Wheel", c.transform, new Vector3(x, 0.1f, 0f), typeof(RotatingElement));
			StopTweens(c);
			MoveCar car = c.AddComponent<MoveCar>();
			car.destinationObj = Go("CarDestination", parent, pos + new Vector3(6f, 0f, 0f));
			return car;
		}

		// ---- J20 music ------------------------------------------------------------------------------------

		/// <summary>Drums (Drums2): a character released on them plays the looping drum clip with the sticks in its hands.</summary>
		public static Drums2 Drums(Transform parent, int floor, Vector3 pos)
		{
			GameObject d = Go("Drums", parent, pos, typeof(AudioSource), typeof(Rigidbody2D));
			Box(d, 1.6f, 1.6f);
			Go("Stick1", d.transform, new Vector3(0f, 1f, 1f));
			Go("Stick2", d.transform, new Vector3(0f, 1f, 1f));
			Drums2 drums = d.AddComponent<Drums2>();
			Band(drums, "Drumming", Clip("DrumLoop", 2f), floor);
			return drums;
		}

		/// <summary>Microphone stand (PushOutInstrument tagged Microphone, with Microphone2): a character on it sings its voice in time.</summary>
		public static PushOutInstrument Microphone(Transform parent, int floor, Vector3 pos)
		{
			GameObject m = Go("Microphone", parent, pos, typeof(AudioSource), typeof(Rigidbody2D), typeof(TweenScale));
			m.tag = "Microphone";
			Box(m, 1f, 2f);
			Go("Particle System", m.transform, typeof(ParticleSystem));
			PushOutInstrument mic = m.AddComponent<PushOutInstrument>();
			Band(mic, "Singing", null, floor);
			m.AddComponent<Microphone2>().m_CanOrder = false;
			m.GetComponent<TweenScale>().to = Vector3.one * 1.1f;
			StopTweens(m);
			return mic;
		}

		static void Band(InstrumentSnapper s, string state, AudioClip music, int floor)
		{
			s.m_PFloor = floor;
			s.m_SnapName = "Character";
			s.m_StateName = state;
			s.m_MinDistance = 2f;
			s.m_Emotion = ExpressionType.None;
			s.m_MusicSound = music;
			s.m_ClickSound = Clip(state + "Click", 0.2f);
			s.m_CanOrder = false;
		}

		/// <summary>A character that instrument stands can take (it carries a Snapper, as the game's characters do).</summary>
		public static Character Musician(Transform parent, int floor, Vector3 localPos)
		{
			Character c = Scenes.BuildCharacter(parent, floor, parent.TransformPoint(localPos));
			if (c.GetComponent<Snapper>() == null) c.gameObject.AddComponent<Snapper>();
			return c;
		}

		/// <summary>Keyboard (Synthesizer): a tap plays its note, higher towards its right end.</summary>
		public static Synthesizer Synthesizer(Transform parent, Vector3 pos)
		{
			GameObject k = Go("Synthesizer", parent, pos, typeof(AudioSource));
			Box(k, 2f, 0.8f);
			k.GetComponent<AudioSource>().clip = Clip("SynthNote");
			Synthesizer s = k.AddComponent<Synthesizer>();
			s.m_Lowest = Go("Lowest", k.transform, new Vector3(-1f, 0.4f, 0f)).transform;
			s.m_Highest = Go("Highest", k.transform, new Vector3(1f, 0.4f, 0f)).transform;
			s.m_CanOrder = false;
			return s;
		}

		// ---- J21 photo booth ------------------------------------------------------------------------------

		/// <summary>Photo camera: a tap pushes the lens out, prints a photo (a copy of its hidden PhotoReference) and flashes the screen.</summary>
		public static PhotoCamera PhotoCamera(Transform parent, Vector3 pos)
		{
			GameObject c = Go("PhotoCamera", parent, pos);
			Box(c, 1f, 1f).offset = new Vector2(0f, 1.5f);
			Go("Particle System", c.transform, new Vector3(0f, 1.5f, 0f), typeof(ParticleSystem)).SetActive(false);
			GameObject lens = Go("Camera2", c.transform, new Vector3(0f, 1.5f, 0f), typeof(TweenLocalPosition), typeof(TweenScale));
			lens.GetComponent<TweenLocalPosition>().from = lens.transform.localPosition;
			lens.GetComponent<TweenLocalPosition>().to = new Vector3(0.3f, 1.5f, 0f);
			lens.GetComponent<TweenLocalPosition>().duration = 0.3f;
			lens.GetComponent<TweenScale>().to = Vector3.one * 1.2f;
			lens.GetComponent<TweenScale>().duration = 0.3f;
			GameObject photo = Item("PhotoReference", c.transform, new Vector3(0.6f, 1.2f, 0f), 0.5f, 0.4f, false, typeof(GravityObject));
			Go("Photo", photo.transform, typeof(MeshRenderer));
			PhotoCamera camera = c.AddComponent<PhotoCamera>();
			camera.m_RenderPhoto = new RenderTexture(64, 48, 0);
			camera.m_CanOrder = false;
			StopTweens(c);

			// The flash: a white picture over the main camera's view that fades out.
			Transform main = Scenes.Game.transform.Find("Main Camera");
			GameObject blitz = Go("Blitz", main, new Vector3(0f, 0f, 10f), typeof(BlitzEffect));
			GameObject white = Pic("White", blitz.transform, Vector3.zero, typeof(TweenTextColor)).Inactive();
			TweenTextColor fade = white.GetComponent<TweenTextColor>();
			fade.from = Color.white;
			fade.to = new Color(1f, 1f, 1f, 0f);
			fade.duration = 0.5f;
			fade.enabled = false;
			return camera;
		}

		/// <summary>Backdrop (PhotoBackground): a tap rolls the shown picture up and the next of its five down.</summary>
		public static PhotoBackground PhotoBackground(Transform parent, Vector3 pos)
		{
			GameObject b = Go("PhotoBackground", parent, pos);
			Box(b, 2f, 3f);
			Go("PhotoBackgroundBottom", b.transform, new Vector3(0f, -2.68f, 0.15f), typeof(TweenLocalPosition)).GetComponent<TweenLocalPosition>().duration = 0.6f;
			Transform photos = Go("Photos", b.transform, new Vector3(0f, 1.5f, 0f)).transform;
			for (int i = 1; i <= 5; i++)
			{
				GameObject p = Pic("Photo" + i, photos, Vector3.zero, typeof(TweenScale));
				p.GetComponent<TweenScale>().duration = 0.4f;
				p.SetActive(i == 1);
			}
			PhotoBackground bg = b.AddComponent<PhotoBackground>();
			bg.m_CanOrder = false;
			StopTweens(b);
			return bg;
		}
	}
}
