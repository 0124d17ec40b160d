using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J23-J25 (floor locks, ad channels, the ad-control server).</summary>
	public static class AdsScene
	{
		public static void Place()
		{
			BuildAdsInitialize();
			PromoScene.CrossPromote(); // the watch-ad button's CROSSPROMO channel: FloorLocks.Start hands it its finish action
			BuildAdsCenter();
			BuildLocks();
			BuildIntroAdButtons();
		}

		/// <summary>The ad networks' starter; its priority data as the scene carries it, the same weights as the
		/// game's default AdPriority string, until the remote config replaces them.</summary>
		public static AdsInitialize BuildAdsInitialize()
		{
			AdsInitialize ads = Go("AdsInitialize", null, typeof(AdsInitialize)).GetComponent<AdsInitialize>();
			ads.m_Data = new AdsPriorityData { m_Data = { new AdsPriority("KIDOZ", 12), new AdsPriority("SUPERAWESOME", 1), new AdsPriority("CROSSPROMO", 1) } };
			return ads;
		}

		/// <summary>ADS_Center with Escape-to-quit, its tip, loading and video-loading panel templates (a tip shows the
		/// big native ad while it is up), the start banner, the big banner with its close button and the completion
		/// panel (2 s).</summary>
		public static ADS_Center BuildAdsCenter()
		{
			ADS_Center center = Go("ADS_Center", null, typeof(ADS_Center), typeof(EscpaceQuit)).GetComponent<ADS_Center>();
			Transform templates = Go("AdsPrefabs", null).Inactive().transform;

			GameObject tip = Go("TipCanvas", templates, typeof(Canvas), typeof(Native_Start), typeof(Native_End));
			Transform panel = Ui("TipPanl", tip.transform, typeof(Image), typeof(TipPanl)).transform;
			Btn("Yes", panel, new Vector2(-100f, -100f));
			Btn("No", panel, new Vector2(100f, -100f));
			Label("Title", panel);
			SetField(center, "_TipPanl", tip);
			SetField(center, "_LoadingPanl", Go("LoadingCanvas", templates, typeof(Canvas), typeof(LoadingPanl)));
			UnityEngine.Object.FindObjectOfType<CytarenSdk>().loadingAdPref = BuildLoadingVideoAds(templates);

			Transform gui = Ui("GUI", center.transform, typeof(Canvas)).transform;
			Ui("Banner", gui, typeof(Banner_Start));
			GameObject big = Ui("BigBanner", gui, typeof(Image), typeof(BigBanner));
			Btn("Close", big.transform, new Vector2(400f, 250f)).GetComponent<Button>().onClick.AddListener(big.GetComponent<BigBanner>().Close);
			Ui("CompletePanel", gui, typeof(Image)).Inactive().AddComponent<Native_Complete>().LoadTime = 2f;

			Go("Loadbanner", null, typeof(Loadbanner), typeof(UmengAndroidLifeCycleCallBack));
			Go("AndroidMessage", null, typeof(AndroidMessage)); // the device's message dialog calls back to it
			return center;
		}

		/// <summary>The SDK's video-loading hint template (shown when a reward video is not ready on the device):
		/// its result text inside the panel it shows for a second.</summary>
		public static LoadingVideoAdsProcess BuildLoadingVideoAds(Transform templates)
		{
			GameObject canvas = Go("LoadingAdCanvas", templates, typeof(Canvas), typeof(LoadingVideoAdsProcess));
			LoadingVideoAdsProcess hint = canvas.GetComponent<LoadingVideoAdsProcess>();
			hint.loading_ads = Ui("LoadingAds", canvas.transform, typeof(Image)).Inactive();
			hint.loading_result = Label("Result", hint.loading_ads.transform).gameObject;
			return hint;
		}

		/// <summary>The title menu's more-games, quit and privacy buttons, and the level list's banner.</summary>
		static void BuildIntroAdButtons()
		{
			Transform gui = Scenes.IntroGui.transform;
			Btn("MoreGame", gui, new Vector2(-300f, -450f), typeof(Button_MoreGame));
			Btn("QuitGame", gui, new Vector2(-150f, -450f), typeof(Button_QuitGame));
			Btn("YinSi", gui, new Vector2(0f, -450f), typeof(Button_YinSi));
			gui.Find("Levels").gameObject.AddComponent<Banner_Point>();
		}

		/// <summary>FloorLocks (free version) under the game: per floor the lock content (a cover, the buy-floor
		/// button and the watch-ad button, world buttons near the floor's top left), the ad-unlock countdown in the
		/// game GUI, and the lock and unlock animations.</summary>
		public static FloorLocks BuildLocks()
		{
			FloorLocks locks = Go("FloorLocks", Scenes.Game.transform, typeof(FloorLocks)).GetComponent<FloorLocks>();
			locks.m_IsFree = true;
			int n = Scenes.Floors.Count;
			locks.m_LockContent = new GameObject[n];
			locks.m_FloorButtons = new InteractableObject[n];
			locks.m_AdsButtons = new InteractableObject[n];
			locks.m_UnlockAllButtons = new InteractableObject[0];
			locks.m_IOSButtons = new InteractableObject[0];
			for (int f = 0; f < n; f++)
			{
				GameObject content = Go("LockContent", Scenes.Floors[f].transform, new Vector3(0f, 0f, -2f));
				Go("Cover", content.transform, new Vector3(0f, Scenes.FloorHeight / 2f, 0f), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Blank;
				locks.m_FloorButtons[f] = WorldButton("BuyFloor", content.transform, new Vector3(-8f, 8f, 0f), "AndroidFree.unlockNow", typeof(IAPButton));
				locks.m_AdsButtons[f] = WorldButton("WatchAd", content.transform, new Vector3(-5f, 8f, 0f), "AndroidFree.unlockForFree");
				Go("TextNotAvailable", locks.m_AdsButtons[f].transform, typeof(TextMesh)).SetActive(false);
				locks.m_LockContent[f] = content;
			}

			GameObject timer = Ui("AdsTimer", Scenes.App.transform.Find("GUI"), new Vector2(-270f, 30f), typeof(Image), typeof(TweenAnchorPosition)).Inactive();
			timer.GetComponent<TweenAnchorPosition>().duration = 0.7f;
			locks.m_AdsTimerTween = timer.GetComponent<TweenAnchorPosition>();
			locks.m_AdsTimer = Label("Text", timer.transform);

			Go("Scale", Go("LockAnimation", locks.transform, new Vector3(0f, 0f, -3f)).Inactive().transform, typeof(SpriteRenderer), typeof(TweenScale));
			Go("UnlockAnimation", locks.transform, new Vector3(0f, 0f, -3f), typeof(SpriteRenderer)).SetActive(false);
			Scenes.App.m_Locks = locks;
			return locks;
		}

		/// <summary>A pressable world button as FloorLocks wires them: collider, sprite, scale tween and the localized
		/// "TextUnlockNow" caption.</summary>
		static InteractableObject WorldButton(string name, Transform parent, Vector3 pos, string textKey, params Type[] extra)
		{
			GameObject go = Go(name, parent, pos, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(TweenScale), typeof(InteractableObject));
			foreach (Type t in extra) go.AddComponent(t);
			go.GetComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
			go.GetComponent<SpriteRenderer>().sprite = Blank;
			go.GetComponent<InteractableObject>().m_CanOrder = false;
			GameObject caption = Go("TextUnlockNow", go.transform, typeof(TextMesh), typeof(LocalizedText));
			caption.GetComponent<LocalizedText>().m_TextMesh = caption.GetComponent<TextMesh>();
			caption.GetComponent<LocalizedText>().m_TextKey = textKey;
			return go.GetComponent<InteractableObject>();
		}
	}
}
