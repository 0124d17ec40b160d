using System;
using MailChimp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J26-J31 (remote config and the promotion content): the remote-config
	/// starter, the more-apps icon and window, the cross-promote video ad, the side banner board with its signs on
	/// floor 1, the menu ad and the promo banner. The push banner is Scenes.BuildPush's.</summary>
	public static class PromoScene
	{
		public static readonly AppInfo Info = new AppInfo { AppName = "Example", OS = "Android" };

		public static void Place()
		{
			Go("InitRemoteConfig", null, typeof(InitRemoteConfig));
			MoreAppsIOS window = MoreAppsWindow();
			MoreAppsIcon(Scenes.IntroGui.transform.Find("MoreApps"), window);
			if (Host.Find("CrossPromoteVideo") == null) CrossPromote(); // AdsScene may have built it (one instance is kept)
			SideBannerBoard(Scenes.Floors[1].transform, 1, new Vector3(13f, 4f, 0f));
			MenuAd(Scenes.IntroGui.transform, Scenes.App.transform.Find("GUI/Home").gameObject);
			AdBanner();
		}

		/// <summary>The more-apps window (MoreAppsIOS, kept across loads): its camera, and UI/Panel with the main
		/// banner, the app rows (cloned from a hidden row), the footer links and the newsletter field.</summary>
		public static MoreAppsIOS MoreAppsWindow()
		{
			MoreAppsIOS w = Go("MoreApps", null, typeof(MoreAppsIOS)).GetComponent<MoreAppsIOS>();
			Go("Camera", w.transform, typeof(Camera)).GetComponent<Camera>().enabled = false;
			Transform panel = Ui("Panel", Ui("UI", w.transform, typeof(Canvas)).transform, typeof(Image), typeof(TweenAnchorPosition)).Inactive().transform;
			Btn("Back", panel, new Vector2(-800f, 450f));
			Transform content = Ui("Content", panel).transform;
			Transform main = Ui("MainBanner", content, typeof(Image)).transform;
			GameObject mainButton = Btn("Button", main);
			Label("Text", mainButton.transform);
			Transform apps = Ui("Apps", content, new Vector2(0f, -400f)).transform;
			Transform footer = Ui("Footer", content).transform;
			GameObject subscribe = Btn("Subscribe", footer);
			foreach (SubscribeState s in Enum.GetValues(typeof(SubscribeState))) Label("Text" + s, subscribe.transform).gameObject.SetActive(false);

			SetField(w, "m_Info", Info);
			SetField(w, "m_Preloader", Ui("Preloader", panel, typeof(Image)).Inactive());
			SetField(w, "m_Loading", Ui("Loading", panel, typeof(Image)).Inactive());
			SetField(w, "m_MainBannerImage", main.GetComponent<Image>());
			SetField(w, "m_MainBannerIcon", Btn("Icon", main).GetComponent<Image>());
			SetField(w, "m_MainBannerName", Label("Name", main));
			SetField(w, "m_MainBannerDescription", Label("Description", main));
			SetField(w, "m_MainBannerButton", mainButton.GetComponent<Button>());
			SetField(w, "m_MainBannerVideoButton", Btn("Video", main).GetComponent<Button>());
			SetField(w, "m_BannerReference", AppRow(panel));
			SetField(w, "m_BannerParent", apps);
			SetField(w, "m_Footer", (RectTransform)footer);
			SetField(w, "m_ScrollContent", (RectTransform)content);
			SetField(w, "m_MailInput", Ui("Mail", footer, typeof(InputField)).GetComponent<InputField>());
			SetField(w, "m_SubscribeButton", subscribe.GetComponent<Button>());
			SetField(w, "m_RateButton", Btn("Rate", footer).GetComponent<Button>());
			SetField(w, "m_WebsiteButton", Btn("Website", footer).GetComponent<Button>());
			w.m_MailChimp = Host.Find("GrownUps/MailChimp")?.GetComponent<MailchimpPlugin>();
			return w;
		}

		/// <summary>The hidden row the window clones for each app: name, description, icon, Open and video buttons.</summary>
		static GameObject AppRow(Transform parent)
		{
			MoreAppsButton row = Ui("AppRow", parent, typeof(MoreAppsButton)).Inactive().GetComponent<MoreAppsButton>();
			row.m_AppName = Label("Name", row.transform);
			row.m_Description = Label("Description", row.transform);
			row.m_Icon = Btn("Icon", row.transform).GetComponent<Image>();
			row.m_Open = Btn("Open", row.transform).GetComponent<Button>();
			Label("Text", row.m_Open.transform);
			row.m_WatchVideo = Btn("Video", row.transform).GetComponent<Button>();
			return row.gameObject;
		}

		/// <summary>The more-apps icon on the title screen's MoreApps holder: a hidden Icon button shown once the
		/// icon has loaded, opening the window.</summary>
		public static MoreAppsIcon MoreAppsIcon(Transform holder, MoreAppsIOS window)
		{
			MoreAppsIcon icon = holder.gameObject.AddComponent<MoreAppsIcon>();
			GameObject button = Btn("Icon", holder).Inactive();
			icon.m_Button = button.GetComponent<Button>();
			icon.m_Sprite = button.GetComponent<Image>();
			icon.m_MoreAppsWindow = window;
			icon.m_Info = Info;
			return icon;
		}

		/// <summary>The cross-promote video ad (kept across loads) and its end panel.</summary>
		public static CrossPromoteVideo CrossPromote()
		{
			CrossPromoteVideo v = Go("CrossPromoteVideo", null, typeof(CrossPromoteVideo)).GetComponent<CrossPromoteVideo>();
			Transform panel = Ui("Panel", v.transform, typeof(Canvas), typeof(Image)).Inactive().transform;
			Ui("Image", Ui("Left", panel).transform, typeof(Image));
			Transform right = Ui("Right", panel).transform;
			Ui("AppIcon", right, typeof(Image));
			Label("AppName", right);
			Btn("ButtonDownload", right);
			Btn("ButtonClose", right);
			v.m_Info = Info;
			return v;
		}

		/// <summary>The side banner board (a world canvas under Game, over floor f's right end, with its grid, hidden
		/// app card and close button) and, on the floor, the sign post that opens it (ShowAdBanner) and lists the
		/// apps (SideBannerButton, collider off until the signs exist).</summary>
		public static SideBanner SideBannerBoard(Transform floor, int f, Vector3 signPos)
		{
			GameObject board = Ui("SideBanner", Scenes.Game.transform, typeof(Canvas), typeof(SideBanner));
			board.transform.position = new Vector3(signPos.x - 5f, floor.position.y + Scenes.FloorHeight / 2f, 0f);
			((RectTransform)board.transform).sizeDelta = new Vector2(1600f, 600f);
			SideBanner sb = board.GetComponent<SideBanner>();
			Ui("Layout", board.transform, typeof(GridLayoutGroup));
			Btn("Close", board.transform, new Vector2(750f, 250f)).GetComponent<Button>().onClick.AddListener(sb.HideBanners);
			GameObject card = Ui("BannerReference", board.transform).Inactive();
			Transform outline = Ui("Outline", card.transform).transform;
			Label("AppName", outline);
			Ui("Icon", outline, typeof(Image));
			Btn("Button", outline);
			Ui("Mask", card.transform);
			sb.m_BannerReference = card;
			sb.m_Info = Info;

			GameObject sign = Go("SideBannerSign", floor, signPos, typeof(BoxCollider2D), typeof(SideBannerButton), typeof(ShowAdBanner));
			sign.GetComponent<BoxCollider2D>().enabled = false;
			Go("Background", sign.transform, typeof(SpriteRenderer)).Inactive().GetComponent<SpriteRenderer>().sprite = Blank;
			Go("TargetCamera", sign.transform).transform.position = new Vector3(board.transform.position.x, board.transform.position.y, -10f);
			GameObject post = Go("SignReference", sign.transform).Inactive();
			Go("Icon", post.transform, typeof(SpriteRenderer));
			Go("AppName", post.transform, typeof(TextMesh));
			SideBannerButton button = sign.GetComponent<SideBannerButton>();
			button.m_Banner = sb;
			button.m_SignReference = post;
			ShowAdBanner show = sign.GetComponent<ShowAdBanner>();
			show.m_Banner = sb;
			show.m_PFloor = f;
			show.m_CanOrder = false;
			return sb;
		}

		/// <summary>The menu ad on the title screen (a hidden banner with Image and Close buttons), loaded when the
		/// player goes back to the menu (the Home button's click).</summary>
		public static MenuAd MenuAd(Transform introGui, GameObject home)
		{
			MenuAd ad = Go("MenuAd", introGui, typeof(MenuAd)).GetComponent<MenuAd>();
			GameObject banner = Ui("Banner", ad.transform, typeof(Image)).Inactive();
			Btn("Image", banner.transform);
			Btn("Close", banner.transform, new Vector2(400f, 200f));
			ad.m_Banner = banner;
			ad.m_IAP = Host.Find("IAP").GetComponent<IAP>();
			EventTrigger.TriggerEvent click = new EventTrigger.TriggerEvent();
			click.AddListener(data => ad.LoadMenuAd());
			home.GetComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = click });
			return ad;
		}

		/// <summary>The promo banner: two slides under its Image button (store link behind the gate) and a Button
		/// that gives the camera back its movement.</summary>
		public static AdBanner AdBanner()
		{
			AdBanner ad = Ui("AdBanner", null, typeof(Canvas), typeof(AdBanner)).GetComponent<AdBanner>();
			Btn("Button", ad.transform, new Vector2(600f, 150f));
			Transform image = Btn("Image", ad.transform).transform;
			ad.m_Tweens = new[]
			{
				Ui("Slide1", image, typeof(Image), typeof(TweenAnchorPosition)).GetComponent<TweenAnchorPosition>(),
				Ui("Slide2", image, new Vector2(1301f, 0f), typeof(Image), typeof(TweenAnchorPosition)).GetComponent<TweenAnchorPosition>(),
			};
			ad.m_AppUrl = ad.m_AppUrl_BougthUser = "https://store.example/adbanner";
			return ad;
		}
	}
}
