/*
 * Builds the Loading and Game scenes from code. Register pairs each scene index with its builder.
 * BuildGame creates the singletons, the dialogs, the Game root with its floors, App and character,
 * the title menu and the grown-ups page, then runs the prop placers. The builders share the static
 * fields Game, Floors, App, Intro, IntroGui and Character, so their order matters: BuildGameRoot
 * sets Game and App before BuildIntro wires them into the menu, and BuildGrownUps looks up a
 * button that BuildIntro made. Floor geometry derives from FloorStep, so floor f's ground top sits
 * at f * 10.5 + 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MailChimp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The game's two scenes, built in code with the game's own classes: only the objects, paths,
	/// components and field values its scripts look up. Loading (0) holds the LevelLoader; Game (1) holds the
	/// singletons, the title menu (Intro) drawn over the active Game root, and four floors with one character.</summary>
	public static class Scenes
	{
		/// <summary>Floor f's rect is (-20, f * FloorStep, 40, FloorHeight); its ground top is at GroundY(f).</summary>
		public const float FloorHeight = 10f, FloorStep = 10.5f, MinX = -20f, MaxX = 20f;

		/// <summary>
		/// Set while BuildGame runs: Game by BuildGameRoot, Intro and IntroGui by BuildIntro. They
		/// stay null before those builders run, so any code reading them must run after.
		/// </summary>
		public static GameObject Game, Intro, IntroGui;
		/// <summary>
		/// Filled by BuildGameRoot in floor order, so Floors[f] is floor f; ToyProps reads
		/// Floors[1] to Floors[3] directly.
		/// </summary>
		public static List<GameObject> Floors;
		/// <summary>
		/// Made in BuildApp, which runs inside BuildGameRoot and so before BuildIntro hands App to
		/// the menu.
		/// </summary>
		public static App App;
		/// <summary>
		/// Made at the end of BuildGameRoot, on floor 2.
		/// </summary>
		public static Character Character;

		/// <summary>
		/// Matches Ground's box, which spans local y 0 to 1 under a floor raised by f * FloorStep.
		/// For example, GroundY(2) = 2 * 10.5 + 1 = 22.
		/// </summary>
		public static float GroundY(int floor) { return floor * FloorStep + 1f; }

		/// <summary>The key the newsletter plug-in carries; the mail list stand-in accepts it.</summary>
		public const string MailApiKey = "example-us4";

		/// <summary>
		/// Pairs scene index 0 and name Loading with BuildLoading, and index 1 and name Game with
		/// BuildGame.
		/// </summary>
		public static void Register()
		{
			Player.RegisterScene(0, "Loading", BuildLoading);
			Player.RegisterScene(1, "Game", BuildGame);
		}

		static void BuildLoading() { Go("Loader", null, typeof(LevelLoader)); }

		/// <summary>
		/// BuildGameRoot must precede BuildIntro, which stores Game and App, and BuildIntro must
		/// precede BuildGrownUps, which finds the GrownUps press under IntroGui.
		/// </summary>
		static void BuildGame()
		{
			Go("CytarenSdk", null, typeof(CytarenSdk));
			Go("AdsController", null, typeof(AdsController));
			Go("IAP", null, typeof(IAP));
			Go("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule), typeof(EventSystemChecker));
			BuildWarning();
			BuildPush();
			BuildFader();
			BuildKidLock();
			BuildGameRoot();
			BuildIntro();
			BuildGrownUps();
			PlayProps.Place();
			PeopleProps.Place();
			AdsScene.Place();
			PromoScene.Place();
			GrownUpScene.Place();
			// Stops the tweens of every root built so far, so they do not play on load. ToyProps
			// and the placers after it stop the tweens of their own props.
			foreach (GameObject root in Player.RootObjects()) StopTweens(root);
			ThingProps.Place(); // after: its dispensers' hidden templates keep their tweens on, to play when cloned
			KitchenProps.Place();
			ToyProps.Place();
			ContainerProps.Place();
		}

		/// <summary>
		/// Both orientation images start hidden, and both text labels hang under the landscape one.
		/// </summary>
		static void BuildWarning()
		{
			Warning w = Go("Warning", null, typeof(Warning)).GetComponent<Warning>();
			w.warningLand = Ui("Land", w.transform, typeof(Image)).Inactive();
			w.warningPort = Ui("Port", w.transform, typeof(Image)).Inactive();
			w.ruanzhu_text = Label("Text1", w.warningLand.transform);
			w.gongsi_text = Label("Text2", w.warningLand.transform);
		}

		/// <summary>
		/// The banner starts hidden with a Close button inside it. SetField fills the component's
		/// m_Banner and m_Info fields by name.
		/// </summary>
		static void BuildPush()
		{
			GameObject push = Go("Push", null, typeof(CustomPushNotificationOpen));
			GameObject banner = Ui("Banner", push.transform, typeof(RawImage), typeof(Button)).Inactive();
			Btn("Close", banner.transform);
			SetField(push.GetComponent<CustomPushNotificationOpen>(), "m_Banner", (RectTransform)banner.transform);
			SetField(push.GetComponent<CustomPushNotificationOpen>(), "m_Info", new AppInfo { AppName = "Example", OS = "Android" });
		}

		/// <summary>
		/// A black image whose colour tween lasts half a second.
		/// </summary>
		static void BuildFader()
		{
			GameObject fader = Go("Fader", null, typeof(Fader));
			GameObject image = Ui("Image", fader.transform, typeof(Image), typeof(TweenTextColor));
			image.GetComponent<Image>().color = Color.black;
			image.GetComponent<TweenTextColor>().duration = 0.5f;
		}

		static void BuildKidLock()
		{
			KidLock kl = Go("KidLock", null, typeof(KidLock)).GetComponent<KidLock>();
			// Given in matching order, so the answer to the question at index i is the entry at
			// index i; keep the two arrays the same length.
			kl.m_Questions = new[] { "6 + 6 = ?", "9 + 5 = ?", "7 + 8 = ?" };
			kl.m_Answers = new[] { "12", "14", "15" };
			GameObject panel = Ui("Panel", kl.transform, new Vector2(0f, 500f), typeof(Image), typeof(TweenAnchorPosition)).Inactive();
			Btn("BackgroundBack", panel.transform);
			// Lays keys 1 to 9 out in a three by three grid from the top left, with column (i - 1)
			// % 3 and row (i - 1) / 3. Key 5 lands at (-100, -100) and key 9 at (0, -200).
			for (int i = 1; i <= 9; i++) Btn(i.ToString(), panel.transform, new Vector2(-200f + 100f * ((i - 1) % 3), -100f * ((i - 1) / 3)));
			Btn("Back", panel.transform, new Vector2(-300f, 300f));
			Label("QuestionText", panel.transform);
			Label("AnswerText", panel.transform);
		}

		static void BuildGrownUps()
		{
			GrownUps gu = Go("GrownUps", null, typeof(GrownUps)).GetComponent<GrownUps>();
			// This second camera starts disabled, and the panel below starts hidden.
			Go("Camera", gu.transform, typeof(Camera)).GetComponent<Camera>().enabled = false;
			GameObject panel = Ui("Panel", Ui("UI", gu.transform, typeof(Canvas)).transform, typeof(Image), typeof(TweenAnchorPosition)).Inactive();
			Label("Title", panel.transform);
			Btn("Back", panel.transform);
			Transform content = Ui("SlideContent", Ui("Scroll View", panel.transform).transform).transform;
			Label("Text1", content);
			Label("Text2", content);
			for (int i = 1; i <= 4; i++) Label("Text", Ui("HowToPlay" + i, content).transform);
			Transform footer = Ui("Footer", content).transform;
			Btn("Footer", footer);
			Label("Text", footer);
			Label("Instructions", content);
			Btn("ButtonInstagram", Ui("Instagram", content).transform);
			Btn("ButtonFacebook", Ui("Facebook", content).transform);
			Transform subscribe = Ui("Subscribe", content).transform;
			Ui("InputSubscribe", subscribe, typeof(InputField));
			GameObject send = Btn("ButtonSubscribe", subscribe);
			// Adds one hidden label per SubscribeState value under the send button, each named
			// Text plus that value's name.
			foreach (SubscribeState s in Enum.GetValues(typeof(SubscribeState))) Label("Text" + s, send.transform).gameObject.SetActive(false);

			// Depends on BuildIntro having made the GrownUps press under IntroGui. Without it,
			// Find returns null and reading gameObject throws.
			gu.m_Button = IntroGui.transform.Find("GrownUps").gameObject;
			// The two data fields share one TextAsset that holds a single English entry.
			gu.m_JsonData = gu.m_JsonDataFree = new TextAsset("{\"CacheVersion\":\"1\",\"GrownUpStuff\":[{\"Language\":\"en\"," +
				"\"Title\":\"For grown-ups\",\"Content\":\"About this game.\",\"Content2\":\"Play without rules.\"," +
				"\"HowToPlay1\":\"Drag the characters.\",\"HowToPlay2\":\"Bring them things.\",\"HowToPlay3\":\"Ride the elevator.\"," +
				"\"HowToPlay4\":\"Visit every floor.\",\"Footer\":\"Website\",\"Instructions\":\"Ask a grown-up for help.\"}]}");
			MailchimpPlugin mail = Go("MailChimp", gu.transform, typeof(MailchimpPlugin)).GetComponent<MailchimpPlugin>();
			mail.m_OSType = GameOSType.Android;
			// Three list ids, all with the same value.
			mail.m_ListIDs = new[] { "example-list", "example-list", "example-list" };
			// The apikey parameter carries MailApiKey; id and email start empty, and email also
			// gets a third argument, email.
			mail.requiredParameters = new List<MailchimpPluginBase.RequiredParameter>
			{
				new MailchimpPluginBase.RequiredParameter("apikey", MailApiKey),
				new MailchimpPluginBase.RequiredParameter("id", string.Empty),
				new MailchimpPluginBase.RequiredParameter("email", string.Empty, "email"),
			};
			gu.m_MailChimp = mail;
		}

		// ---- title menu -----------------------------------------------------------------------------------

		static void BuildIntro()
		{
			// Runs after BuildGameRoot, so Game and App already exist when they are wired in
			// below.
			Intro = Go("Intro", null, typeof(Intro), typeof(AudioSource));
			Intro intro = Intro.GetComponent<Intro>();
			// Stored in IntroGui because BuildGrownUps later looks up the GrownUps press under it.
			Transform gui = (IntroGui = Ui("GUI", Intro.transform, typeof(Canvas))).transform;

			GameObject bg = Ui("Background", gui, typeof(Image), typeof(TweenScale));
			bg.GetComponent<TweenScale>().to = Vector3.one * 1.15f;
			Ui("Logo", bg.transform, new Vector2(32f, 342f), typeof(Image), typeof(TweenLocalPosition));
			Ui("Free", bg.transform, new Vector2(559f, 296f), typeof(Image), typeof(TweenLocalPosition));

			// Play's scale tween lasts half a second, and Back starts hidden.
			Press("Play", gui, Vector2.zero, typeof(TweenScale)).GetComponent<TweenScale>().duration = 0.5f;
			Press("Back", gui, new Vector2(100f, 100f), typeof(TweenAnchorPosition)).SetActive(false);
			Press("Reload", gui, new Vector2(-98f, 100f), typeof(TweenAnchorPosition));
			Press("GrownUps", gui, new Vector2(250f, -100f), typeof(TweenAnchorPosition));
			Ui("MoreApps", gui, new Vector2(-210f, 260f), typeof(Image), typeof(EventTrigger), typeof(TweenScale), typeof(TweenAnchorPosition));

			GameObject anim = Ui("Anim", gui, typeof(Image), typeof(TweenLocalPosition), typeof(RandomLocalTween));
			// RandomLocalTween gets three local offsets: rest, 60 up and 40 down.
			anim.GetComponent<RandomLocalTween>().m_Positions = new List<Vector3> { Vector3.zero, new Vector3(0f, 60f, 0f), new Vector3(0f, -40f, 0f) };

			Transform levels = Ui("Levels", gui).Inactive().transform;
			// Makes two buttons per floor inside the hidden Levels holder: Floor i at x -300 and
			// Floor i plus a at x 300, both at y 300 - 150 * i. So Floor1 sits at y 150 and
			// Floor4a at (300, -300), and each holds a Locked and an Unlocked image.
			for (int i = 1; i <= 4; i++)
				foreach (string side in new[] { "", "a" })
				{
					GameObject floor = Ui("Floor" + i + side, levels, new Vector2(side == "" ? -300f : 300f, 300f - 150f * i),
						typeof(Image), typeof(EventTrigger), typeof(TweenScale));
					Ui("Locked", floor.transform, typeof(Image));
					Ui("Unlocked", floor.transform, typeof(Image));
				}

			GameObject tips = Ui("ReloadTips", gui, typeof(Image)).Inactive();
			// The Watch button calls the menu's showADToReload.
			Btn("Watch", tips.transform).GetComponent<Button>().onClick.AddListener(intro.showADToReload);

			// Set here rather than in BuildApp, because Intro does not exist until this method
			// runs.
			App.m_Intro = Intro;
			intro.m_GUI = IntroGui;
			intro.m_Game = Game;
			intro.m_App = App;
			intro.reloadTipsObj = tips;
			intro.m_PressButton = Clip("PressButton");
			// Both play-button curves rise linearly from 0 at time 0 to 1 at time 1.
			intro.m_TweenPlayButtonOn = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			intro.m_TweenPlayButtonOff = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		}

		// ---- the game -------------------------------------------------------------------------------------

		static void BuildGameRoot()
		{
			Game = Go("Game", null);
			// Placed half a floor up, with an orthographic size of FloorHeight / 2, so the view is
			// 10 units high, one floor. The negative near plane still draws objects lying between
			// the camera and z 0.
			GameObject cam = Go("Main Camera", Game.transform, new Vector3(0f, FloorHeight / 2f, -10f), typeof(Camera), typeof(TweenPosition));
			cam.tag = "MainCamera";
			Camera camera = cam.GetComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = FloorHeight / 2f;
			camera.nearClipPlane = -100f;

			GameObject elevator = Go("Elevator", Game.transform, new Vector3(-18f, 0f, 0f), typeof(TweenLocalPosition));
			// The elevator's ground spans x -20 to -16, the strip each floor's ground leaves free.
			Ground(elevator, 0f, 4f);

			List<GameObject> floors = Floors = new List<GameObject>();
			List<CameraControll.DoorTweens> doors = new List<CameraControll.DoorTweens>();
			for (int f = 0; f < 4; f++)
			{
				GameObject floor = BuildFloor(f);
				floors.Add(floor);
				// Each floor's door pair is found by the names Door gives, so renaming DoorL or
				// DoorR breaks this Find.
				doors.Add(new CameraControll.DoorTweens
				{
					d1 = floor.transform.Find("DoorL").GetComponent<TweenLocalPosition>(),
					d2 = floor.transform.Find("DoorR").GetComponent<TweenLocalPosition>(),
				});
			}

			// BuildApp needs the floors and door tweens first. The next line writes into App,
			// which BuildApp sets.
			BuildApp(floors, doors, elevator.GetComponent<TweenLocalPosition>());
			App.m_CharSelectionR = BuildCharSelection();
			// Stands on floor 2 at x 2, with its feet at GroundY(2) = 22.
			Character = BuildCharacter(floors[2].transform, 2, new Vector3(2f, GroundY(2), 0f));
		}

		/// <summary>
		/// Puts go on layer 8, which the puck's GravityObject mask in ToyProps includes. The box is
		/// one unit high with its bottom at local y 0, and x moves its centre.
		/// </summary>
		static void Ground(GameObject go, float x, float width)
		{
			go.layer = 8;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, 1f);
			box.offset = new Vector2(x, 0.5f);
		}

		static GameObject BuildFloor(int f)
		{
			GameObject floor = Go("Floor" + f, Game.transform, new Vector3(0f, f * FloorStep, 0f));
			// A width of MaxX - MinX - 4 = 36, centred at x 2, spans -16 to 20 and leaves the left
			// four units to the elevator.
			Ground(Go("Ground", floor.transform), 2f, MaxX - MinX - 4f);
			// DoorL slides from -18.5 out to -19.5 and DoorR from -17.5 out to -16.5, each moving
			// one unit away from the elevator's x of -18.
			Door(floor, "DoorL", -18.5f, -19.5f);
			Door(floor, "DoorR", -17.5f, -16.5f);
			// Four buttons per floor, one per destination n, stacked 0.8 apart from y 3, so button
			// 3 sits at y 5.4. Its on position lies 0.05 to the right.
			for (int n = 0; n < 4; n++)
			{
				Vector3 pos = new Vector3(-15f, 3f + 0.8f * n, 0f);
				ElevatorButton b = Go("ElevatorButton" + n, floor.transform, pos, typeof(BoxCollider2D), typeof(ElevatorButton)).GetComponent<ElevatorButton>();
				b.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
				Go("ElevatorOutline", b.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Blank;
				b.m_FloorNumber = n;
				b.m_OnPosition = pos + new Vector3(0.05f, 0f, 0f);
				b.m_PFloor = f;
				b.m_CanOrder = false;
			}
			return floor;
		}

		static void Door(GameObject floor, string name, float closedX, float openX)
		{
			TweenLocalPosition t = Go(name, floor.transform, new Vector3(closedX, 2.5f, 0f), typeof(TweenLocalPosition)).GetComponent<TweenLocalPosition>();
			t.from = new Vector3(closedX, 2.5f, 0f);
			t.to = new Vector3(openX, 2.5f, 0f);
			t.duration = 0.5f;
		}

		static void BuildApp(List<GameObject> floors, List<CameraControll.DoorTweens> doors, TweenLocalPosition elevator)
		{
			App = Go("App", Game.transform, typeof(App)).GetComponent<App>();
			GameObject m = Go("Managers", App.transform, typeof(CameraControll), typeof(InputProcess), typeof(Zorder), typeof(ClothesManager),
				typeof(AudioSource), typeof(SoundManager), typeof(GravityManager), typeof(CharRepositioning));

			CameraControll cc = m.GetComponent<CameraControll>();
			// One rect per floor index; floor 3 gives (-20, 31.5, 40, 10).
			cc.m_FloorRects = Enumerable.Range(0, 4).Select(f => new Rect(MinX, f * FloorStep, MaxX - MinX, FloorHeight)).ToList();
			cc.m_FloorObjects = floors;
			cc.m_DoorTweens = doors;
			cc.m_ElevatorCollider = elevator;
			cc.m_MinX = MinX;
			cc.m_MaxX = MaxX;
			cc.m_SoftOffset = 1f;

			InputProcess ip = m.GetComponent<InputProcess>();
			// Adds five entries to each of the five parallel lists, so indices 0 to 4 are valid in
			// all of them.
			for (int i = 0; i < 5; i++)
			{
				ip.m_MousePos.Add(Vector3.zero);
				ip.m_CurrentObject.Add(null);
				ip.down.Add(false);
				ip.hold.Add(false);
				ip.up.Add(false);
			}

			SoundManager sm = m.GetComponent<SoundManager>();
			// Sized as the largest SoundType value plus one, so a value cast to int indexes
			// m_Sounds. Each clip is looked up by its value's name.
			int count = Enum.GetValues(typeof(SoundType)).Cast<int>().Max() + 1;
			sm.m_Sounds = Enumerable.Range(0, count).Select(i => Clip(((SoundType)i).ToString())).ToArray();
			sm.m_AudioShot = Go("AudioShot", m.transform, typeof(AudioSource));

			App.m_Zorder = m.GetComponent<Zorder>();
			App.m_Camera = cc;
			App.m_Inputs = ip;
			App.m_Clothes = m.GetComponent<ClothesManager>();
			App.m_Sounds = sm;
			App.m_Gravity = m.GetComponent<GravityManager>();
			App.m_Reposition = m.GetComponent<CharRepositioning>();
			App.m_Particles = Go("Particles", m.transform, typeof(Particles)).GetComponent<Particles>();
			// The templates are active under a hidden holder, as prefabs are: their copies show.
			Transform templates = Go("Templates", App.m_Particles.transform).Inactive().transform;
			// One ParticleSystem template per ParticleType name, in the order GetNames returns.
			App.m_Particles.m_Particles = Enum.GetNames(typeof(ParticleType)).Select(n => Go(n, templates, typeof(ParticleSystem))).ToArray();
			App.m_FloorObjects = floors.ToList();

			Transform gui = Ui("GUI", App.transform, typeof(Canvas)).transform;
			Press("Home", gui, new Vector2(100f, -100f));
			foreach (string dir in new[] { "Up", "Down" })
			{
				Transform holder = Ui(dir, gui, new Vector2(-80f, dir == "Up" ? 216f : 94f), typeof(TweenAnchorPosition)).transform;
				// The Up press shows with its deactivated image hidden, and Down is the reverse.
				// Their holders sit at y 216 and 94.
				Press(dir, holder, Vector2.zero).SetActive(dir == "Up");
				Ui(dir + "_Deactivated", holder, typeof(Image)).SetActive(dir == "Down");
			}
			GameObject sel = Press("Button", Ui("Selection", gui).transform, new Vector2(94.5f, 87.5f), typeof(TweenAnchorPosition));
			Ui("Tip", sel.transform, typeof(Image), typeof(UITip));
		}

		static CharSelectionRefactor BuildCharSelection()
		{
			// Built 40 units below the Game root with its rig hidden. Its camera starts at the
			// closed height of -3, draws into the bottom 30% of the screen at depth 1, and the
			// character lists start empty.
			CharSelectionRefactor csr = Go("CharSelection", Game.transform, new Vector3(0f, -40f, 0f), typeof(CharSelectionRefactor)).GetComponent<CharSelectionRefactor>();
			GameObject rig = Go("Rig", csr.transform).Inactive();
			csr.m_ClosedHeight = -3f;
			csr.m_OpenedHeight = 0f;
			Camera cam = Go("Camera", rig.transform, new Vector3(0f, csr.m_ClosedHeight, -10f), typeof(Camera), typeof(TweenPositionY_NoOrder)).GetComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 1.5f;
			cam.nearClipPlane = -100f;
			cam.rect = new Rect(0f, 0f, 1f, 0.3f);
			cam.depth = 1f;
			csr.m_Characters = new Character[0];
			csr.m_CharactersInGUI = new List<Character>();
			return csr;
		}

		/// <summary>A character standing at a world position on floor floorIndex, under that floor's object: the
		/// bones, triggers (on layer 2, so touches reach the body) and mouth its scripts look up. It wakes when
		/// activated, also if built after the scene has loaded.</summary>
		public static Character BuildCharacter(Transform floor, int floorIndex, Vector3 pos)
		{
			GameObject root = new GameObject("Character");
			// Kept inactive while parts and fields are added, so the components' Awake runs only
			// at the closing SetActive(true), with every field already set.
			root.SetActive(false);
			root.transform.SetParent(floor, false);
			// SetParent with false keeps local values, and this line then sets the world position,
			// so pos is in world space.
			root.transform.position = pos;
			root.layer = 14;
			root.AddComponent<ObjectBottom>();
			BoxCollider2D box = root.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1.2f, 2.5f);
			// The 1.2 by 2.5 box is offset by half its height, so its bottom edge sits at the
			// root's feet.
			box.offset = new Vector2(0f, 1.25f);
			root.AddComponent<Rigidbody2D>().isKinematic = true;
			Animator animator = root.AddComponent<Animator>();
			animator.Play("Idle", 0);
			animator.Play("Idle", 1);
			Character c = root.AddComponent<Character>();

			CharacterTrigger body = Trigger<CharacterTriggerBody>(Go("BodyTrigger", root.transform, new Vector3(0f, 1.3f, 0f)), c);
			// The body trigger accepts Body and Necklace mounts.
			body.m_AvailableTypes = new List<MountType> { MountType.Body, MountType.Necklace };
			Transform spine = Go("Spine3", Go("Spine2", Go("Spine1", Go("Body1", root.transform, new Vector3(0f, 1.2f, 0f)).transform).transform).transform).transform;
			// Each arm's parts hang in two 0.4 steps down from a shoulder at x 0.4 or -0.4. Each
			// hand trigger takes its own hand's type plus BothHands and Instrument.
			foreach (string side in new[] { "Right", "Left" })
			{
				Transform a1 = Go(side + "Arm1 1", spine, new Vector3(side == "Right" ? 0.4f : -0.4f, 0.6f, 0f)).transform;
				GameObject hand = Go(side + "Arm3 1", Go(side + "Arm2 1", a1, new Vector3(0f, -0.4f, 0f)).transform, new Vector3(0f, -0.4f, 0f));
				Trigger<CharacterTriggerHand>(hand, c).m_AvailableTypes = new List<MountType>
					{ side == "Right" ? MountType.RightHand : MountType.LeftHand, MountType.BothHands, MountType.Instrument };
			}
			Transform head = Go("Head 1", spine, new Vector3(0f, 1f, 0f)).transform;
			Go("Eyes", head, new Vector3(0f, 0.2f, 0f), typeof(Animator));
			GameObject mouth = Go("Mouth", head, new Vector3(0f, -0.2f, 0f), typeof(Animator), typeof(SpriteRenderer), typeof(CharacterMouth));
			mouth.GetComponent<SpriteRenderer>().sprite = Blank;
			Go("Particle_eating", mouth.transform, typeof(ParticleSystem));

			c.m_PFloor = floorIndex;
			c.m_PickOffset = Vector3.zero;
			c.m_Animator = animator;
			// One sound list per ExpressionType name, each starting with the clip Voice plus that
			// name.
			c.m_EmotionSound = Enum.GetNames(typeof(ExpressionType)).Select(n => new SoundList { m_Sounds = { Clip("Voice" + n) } }).ToList();
			c.m_EmotionSound[(int)ExpressionType.Smile].m_Sounds.Add(Clip("VoiceSmile2")); // smiles take turns with two voices
			c.m_SingingVoice = Clip("Singing", 2f);
			root.SetActive(true);
			return c;
		}

		/// <summary>
		/// Puts each trigger on layer 2, marks its collider as a trigger, switches its ordering off
		/// and points it back at its character.
		/// </summary>
		static T Trigger<T>(GameObject go, Character parent) where T : CharacterTrigger
		{
			go.layer = 2;
			go.AddComponent<BoxCollider2D>().isTrigger = true;
			T t = go.AddComponent<T>();
			t.m_CanOrder = false;
			t.m_Parent = parent;
			return t;
		}
	}
}
