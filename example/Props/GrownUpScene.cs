using System;
using MailChimp;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Ball;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J32-J39: the rating prompt, the privacy dialog (opened from a title-menu
	/// button), the Christmas button with its gifts, the language-dependent logo, and the tools the scenes carry. The
	/// parental gate and the grown-ups page are built by Scenes (BuildKidLock, BuildGrownUps).</summary>
	public static class GrownUpScene
	{
		public static void Place()
		{
			BuildRate();
			BuildProtocol();
			BuildXmas();
			BuildLocalizedLogo();
			BuildTools();
			BuildNews();
			BuildIntroTexts();
		}

		/// <summary>RateAndReview on its own root: Canvas/Fader and Canvas/Rate step 1 (Yes, No, a feedback button and
		/// the question, translated through LocalizedText).</summary>
		public static RateAndReview BuildRate()
		{
			GameObject root = Go("RateAndReview", null).Inactive();
			RateAndReview rate = root.AddComponent<RateAndReview>();
			Transform canvas = Ui("Canvas", root.transform, typeof(Canvas)).transform;
			Ui("Fader", canvas, typeof(Image), typeof(TweenTextColor)).SetActive(false);
			GameObject panel = Ui("Rate step 1", canvas, typeof(Image), typeof(TweenScale)).Inactive();
			panel.transform.localScale = Vector3.zero;
			Btn("YesButton", panel.transform, new Vector2(150f, -150f));
			Btn("NoButton", panel.transform, new Vector2(-150f, -150f));
			Btn("FeedbackButton", panel.transform, new Vector2(0f, -300f)).GetComponent<Button>().onClick.AddListener(rate.SendFeedBack);
			LocalizedText question = Label("Question", panel.transform).gameObject.AddComponent<LocalizedText>();
			question.m_Text = question.GetComponent<Text>();
			question.m_TextKey = "RateAndReview.Question";
			rate.m_Root = root;
			rate.m_TranslateText = new[] { question };
			root.SetActive(true);
			return rate;
		}

		/// <summary>The privacy consent dialog and its content page; the title menu's Privacy button opens it.</summary>
		public static ProtocolController BuildProtocol()
		{
			GameObject root = Go("Protocol", null).Inactive();
			ProtocolController pc = root.AddComponent<ProtocolController>();
			Transform canvas = Ui("Canvas", root.transform, typeof(Canvas)).transform;
			pc.bg = Ui("Background", canvas, typeof(Image)).Inactive();
			pc.Dialog = Ui("Dialog", canvas, typeof(Image)).Inactive();
			pc.TextButton = Btn("TextButton", pc.Dialog.transform).GetComponent<Button>();
			pc.RefuseButton = Btn("RefuseButton", pc.Dialog.transform, new Vector2(-150f, -200f)).GetComponent<Button>();
			pc.AcceptButton = Btn("AcceptButton", pc.Dialog.transform, new Vector2(150f, -200f)).GetComponent<Button>();
			pc.Content = Ui("Content", canvas, typeof(Image)).Inactive();
			pc.ReturnButton = Btn("ReturnButton", pc.Content.transform).GetComponent<Button>();
			root.SetActive(true);
			Btn("Privacy", Scenes.IntroGui.transform, new Vector2(-250f, -100f)).GetComponent<Button>().onClick.AddListener(pc.ShowDialog);
			return pc;
		}

		/// <summary>The Christmas button in the game GUI (hidden unless the remote config turns the event on and the day
		/// has gifts), nine gift spots under the main camera, and the gift box they spawn: it falls, and opens on a tap to
		/// show the toy inside.</summary>
		public static XmasEvent BuildXmas()
		{
			Transform gui = Scenes.App.transform.Find("GUI");
			XmasEvent xmas = Go("XmasEvent", Scenes.App.transform, typeof(XmasEvent)).GetComponent<XmasEvent>();
			GameObject button = Btn("Xmas", gui, new Vector2(100f, -250f)).Inactive();
			xmas.m_ButtonObject = button.GetComponent<Button>();
			xmas.m_ButtonText = Label("Text", button.transform);

			Transform prefabs = Go("XmasPrefabs", null).Inactive().transform;
			GameObject gift = Go("Gift", prefabs, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ObjectBottom), typeof(GravityObject), typeof(XmasGiftOpen));
			gift.GetComponent<SpriteRenderer>().sprite = Blank;
			gift.GetComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
			gift.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.5f);
			GameObject toy = Go("Toy", gift.transform, new Vector3(0f, 0.5f, 0f), typeof(SpriteRenderer)).Inactive();
			toy.GetComponent<SpriteRenderer>().sprite = Blank;
			gift.GetComponent<XmasGiftOpen>().m_Gifts = new[] { toy.transform };

			Transform cam = Scenes.Game.transform.Find("Main Camera");
			for (int i = 0; i < 9; i++)
			{
				xmas.m_GiftPositions.Add(Go("GiftSpot" + i, cam, new Vector3(-8f + 2f * i, 3f, 10f)).transform);
				xmas.m_Gifts.Add(gift);
			}
			return xmas;
		}

		/// <summary>The title logo's picture per device language.</summary>
		public static LocalizedSprite BuildLocalizedLogo()
		{
			LocalizedSprite logo = Scenes.IntroGui.transform.Find("Background/Logo").gameObject.AddComponent<LocalizedSprite>();
			Sprite Art(string code) { Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f)); s.name = "Logo_" + code; return s; }
			logo.sprite_en = Art("en");
			logo.sprite_fr = Art("fr");
			logo.sprite_it = Art("it");
			logo.sprite_de = Art("de");
			logo.sprite_ru = Art("ru");
			logo.sprite_pt = Art("pt");
			logo.sprite_es = Art("es");
			return logo;
		}

		/// <summary>The helpers the scenes carry: the debug overlays, the test markers, the referrer keeper, the movie
		/// player's sound, the ball sample's controls, a sign with its render helpers, the editor-built building and quad,
		/// an invisible hit area and the Play button's alpha click mask.</summary>
		public static GameObject BuildTools()
		{
			GameObject tools = Go("Tools", null).Inactive();
			Go("FPS", tools.transform, typeof(ShowFPS));
			Go("Reporter", tools.transform, typeof(Reporter), typeof(ReporterGUI));
			Go("Game", tools.transform, typeof(Game), typeof(Test_Start_End), typeof(testscript)).GetComponent<Game>().bugbanner = Go("BugBanner", tools.transform).Inactive();
			Go("Referrer", tools.transform, typeof(ReferrerManager));
			Go("Movie", tools.transform, typeof(AudioSource), typeof(MovieTexturePlayer));
			Go("Ball", tools.transform, typeof(Ball), typeof(BallUserControl));
			Go("ResetObject", tools.transform, typeof(GUITexture), typeof(ForcedReset));
			GameObject hitArea = Ui("HitArea", Scenes.IntroGui.transform, typeof(EmptyGraphic));
			hitArea.transform.SetAsFirstSibling();
			Scenes.IntroGui.transform.Find("Play").gameObject.AddComponent<AlphaButtonClickMask>();

			GameObject sign = Go("Sign", tools.transform, typeof(SetRenderQueue));
			Go("Board", sign.transform, typeof(SpriteRenderer), typeof(CreateMaterialInstance)).GetComponent<CreateMaterialInstance>().m_Color = new Color(1f, 0.8f, 0.2f, 1f);
			PolygonBuilding building = Go("Building", tools.transform, typeof(PolygonBuilding), typeof(PolygonCollider2D), typeof(DrawPolyCollider)).GetComponent<PolygonBuilding>();
			for (int i = 0; i < 4; i++) building.m_GroundVertexes.Add(Go("P" + i, building.transform, new Vector3(i % 3 == 0 ? 0f : 4f, i < 2 ? 0f : 2f, 0f)).transform);
			Go("Contour", building.transform, new Vector3(0f, 0f, 0.1f), typeof(LineRenderer), typeof(LineRendererContours)); // as CreateContour leaves it
			Go("Quad", tools.transform, typeof(CreateCube));
			tools.SetActive(true);
			return tools;
		}

		/// <summary>The newsletter field on the grown-ups page: an address box, a Send button and the info text, sent
		/// through the page's mail-list plug-in.</summary>
		public static SubscribeNews BuildNews()
		{
			SubscribeNews news = Ui("News", Host.Find("GrownUps/UI/Panel/Scroll View/SlideContent").transform, typeof(SubscribeNews)).GetComponent<SubscribeNews>();
			news.mailchimpPlugin = Host.Find("GrownUps/MailChimp").GetComponent<MailchimpPlugin>();
			news.input = Ui("Input", news.transform, typeof(InputField)).GetComponent<InputField>();
			news.info = Label("Info", news.transform);
			Btn("Send", news.transform, new Vector2(0f, -80f)).GetComponent<Button>().onClick.AddListener(news.SubscribeOnClick);
			return news;
		}

		/// <summary>Two title-menu texts: the floor count (the translation's 20 replaced by the floors the game has) and
		/// the loading label that turns into "tap to continue".</summary>
		public static void BuildIntroTexts()
		{
			LocalizedTextReplaceNumber floors = Label("FloorCount", Scenes.IntroGui.transform).gameObject.AddComponent<LocalizedTextReplaceNumber>();
			((RectTransform)floors.transform).anchoredPosition = new Vector2(0f, -250f);
			floors.m_TextKey = "Intro.Floors";
			floors.m_NumberToReplace = 20;
			floors.m_NewNumber = Scenes.Floors.Count;
			Label("Loading", Scenes.IntroGui.transform).gameObject.AddComponent<LocalizeTextCdd>().transform.SetAsFirstSibling();
		}
	}
}
