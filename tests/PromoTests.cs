/*
 * Checks the promotion content fetched at start-up against a fake server on the host. Start builds
 * a game on a data path and lets the serve callback change the server's responses, remote-config
 * values and failing paths. It then runs 120 frames for the fetch and downloads. Results are read
 * from PlayerPrefs, files under persistentDataPath, counts of console lines through Logged, and
 * the GUI objects the content fills. Reusing a data path across Start calls carries saved prefs
 * and files into the next run, which is how the cache tests work; gated links open only after
 * TestHost.AnswerGate.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>J26-J31: the remote-config fetch and the promotion content it sets going (downloads and their
	/// cache, more apps, the push banner, the cross-promote video ad, the side banner board, the menu ad and the
	/// promo banner).</summary>
	public class PromoTests
	{
		/// <summary>The game as the example starts it, on a data path (a fresh one unless given), with the promotion
		/// server's settings changed before the fetch; the remote-config flags start as in a new process.</summary>
		static Host Start(string data = null, Action<Host> serve = null)
		{
			// A null data path gets a fresh one, so no earlier run's cache is seen.
			Host host = TestHost.Start(data ?? TestHost.NewDataPath());
			// The server is changed before any frame runs, so the fetch during the following 120
			// frames already sees the change.
			serve?.Invoke(host);
			Player.Step(120);
			return host;
		}

		static string Saved(string file) { return Path.Combine(Application.persistentDataPath, file); }

		/// <summary>
		/// Counts console lines containing the text, so a phrase logged twice counts 2.
		/// </summary>
		static int Logged(string text) { return Player.ConsoleLines.Count(l => l.Contains(text)); }


		[Fact]
		public void TheFetchDownloadsTheContentAndSavesIt()
		{
			// Replacing the app name with non-ASCII letters checks that the saved info keeps them.
			using (Host host = Start(null, h => h.Promo.Data["/MoreApps"] = h.Promo.Data["/MoreApps"].Replace("App One", "Äpp Öne")))
			{
				Assert.Contains("Äpp Öne", PlayerPrefs.GetString("MoreAppsIconInfo"));
				Assert.True(InitRemoteConfigBase.m_DataFetched);
				foreach (string file in new[] { "MoreAppsIcon/Icon.png", "PushNotification/PushBanner.png", "CrossPromote/PromoOneIcon.png",
					"CrossPromote/PromoTwoBackground.png", "SideBanner/1/SideOne.png", "SideBanner/1/SideOne1.png", "SideBanner/1/SideTwo0.png" })
					Assert.True(File.Exists(Saved(file)), file);
				Assert.Equal("1", PlayerPrefs.GetString("MoreAppsIconInfoVersion"));
				Assert.Equal("1", PlayerPrefs.GetString("PushNotificationVesion"));
				Assert.Equal("1", PlayerPrefs.GetString("CrossPromoteVersion"));
				Assert.Equal("1", PlayerPrefs.GetString("SideBannerVersion"));
				Assert.Equal("0", PlayerPrefs.GetString("MoreAppsVersion", "0")); // the window loads when opened
				Assert.Equal(host.Promo.RemoteConfig["AdsPriority"], PlayerPrefs.GetString("AdPriority"));
				// The ad order comes from the AdsPriority value, in its listed order.
				Assert.Equal(new[] { "KIDOZ", "SUPERAWESOME", "CROSSPROMO" }, AdsInitialize.m_Instance.m_Data.m_Data.Select(p => p.m_Name));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void TheSameVersionLoadsTheCacheAndANewVersionDownloads()
		{
			string data = TestHost.NewDataPath();
			using (Start(data))
			{
				// Each run ends with a quit request and a frame before the same data path is used
				// again.
				Player.RequestQuit();
				Player.Step();
			}

			// Same versions: nothing is asked for, though the server would now answer no side banners.
			using (Start(data, h => h.Promo.Data["/SideAdds"] = "[]"))
			{
				// With unchanged versions no download is constructed and three sets load from the
				// cache; the side banner board still holds the two cached apps.
				Assert.Equal(0, Logged("CTOR "));
				Assert.Equal(3, Logged("LOAD OK"));
				Assert.True(Host.Find("Intro/GUI/MoreApps/Icon").activeSelf);
				Assert.Equal(2, Host.Find("Game/SideBanner/Layout").transform.childCount);
				Player.RequestQuit();
				Player.Step();
				Assert.Empty(Player.Exceptions);
			}

			using (Start(data, h =>
			{
				// Raising these remote versions to 2 makes each named set download once more; the
				// side banners save under a folder named by the new version.
				foreach (string key in new[] { "SideBanerVersion", "MoreAppsIconVersion", "CrossPromoteVersion", "PushNotificationVesion" })
					h.Promo.RemoteConfig[key] = "2";
			}))
			{
				Assert.Equal(1, Logged("CTOR https://functions.example/MoreApps 2"));
				Assert.Equal(1, Logged("CTOR https://functions.example/CustomPushNotification 2"));
				Assert.Equal(1, Logged("CTOR https://crosspromote.example/CrossPromote 2"));
				Assert.Equal("2", PlayerPrefs.GetString("PushNotificationVesion"));
				Assert.Equal("2", PlayerPrefs.GetString("SideBannerVersion"));
				Assert.True(File.Exists(Saved("SideBanner/2/SideOne.png")));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void AFailedImageOrJsonStopsItsSetAfterTheRetries()
		{
			using (Start(null, h =>
			{
				h.Promo.FailingPaths.Add("/img/push.png");
				h.Promo.Data.Remove("/CrossPromote");
			}))
			{
				// 20 s lets the push image's retries run out: four retry lines, then the push set
				// is dropped with no version, info, file or banner kept.
				Player.RunSeconds(20f);
				Assert.Equal(4, Logged("Retry : Png file https://functions.example/img/push.png"));
				Assert.Equal(1, Logged("Textures download has errors Push"));
				// A missing CrossPromote JSON aborts that set only; the video is not ready while
				// More Apps still shows its icon.
				Assert.Equal(1, Logged("Cant download json request so abort update CrossPromoteVideo"));
				Assert.Equal("0", PlayerPrefs.GetString("PushNotificationVesion", "0"));
				Assert.False(PlayerPrefs.HasKey("PushNotificationInfo"));
				Assert.False(File.Exists(Saved("PushNotification/PushBanner.png")));
				Assert.False(Host.Find("Push/Banner").activeSelf);
				Assert.False(CrossPromoteVideo.m_Instance.IsReady());
				Assert.True(Host.Find("Intro/GUI/MoreApps/Icon").activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void MoreAppsIconOpensTheWindowWithItsAppsLinksAndVideo()
		{
			using (Start())
			{
				GameObject icon = Host.Find("Intro/GUI/MoreApps/Icon");
				Assert.True(icon.activeInHierarchy);
				// The icon's sprite width is the served image's 2 pixels.
				Assert.Equal(2f, icon.GetComponent<Image>().sprite.rect.width);

				Player.Click(icon);
				Assert.True(Host.Find("MoreApps/UI/Panel").activeSelf);
				// The preloader shows until the window's content arrives within 120 frames, which
				// also saves MoreAppsVersion.
				Assert.True(Host.Find("MoreApps/UI/Panel/Preloader").activeSelf);
				Player.Step(120);
				Assert.False(Host.Find("MoreApps/UI/Panel/Preloader").activeSelf);
				Assert.Equal("App One", Host.Find("MoreApps/UI/Panel/Content/MainBanner/Name").GetComponent<Text>().text);
				Transform apps = Host.Find("MoreApps/UI/Panel/Content/Apps").transform;
				Assert.Equal(new[] { "AppTwo", "AppThree" }, apps.Cast<Transform>().Select(t => t.Find("Name").GetComponent<Text>().text));
				Assert.True(apps.Find("AppTwo/Video").gameObject.activeSelf);
				Assert.False(apps.Find("AppThree/Video").gameObject.activeSelf);
				Assert.Equal("2", PlayerPrefs.GetString("MoreAppsVersion"));

				// Backing out of the KidLock panel opens nothing; only the answered gate opens the
				// app's store link.
				Player.Click(apps.Find("AppThree/Open").gameObject);
				Player.Click(Host.Find("KidLock/Panel/Back"));
				Player.Step(60);
				Assert.Null(Player.LastOpenedUrl);
				Player.Click(apps.Find("AppThree/Open").gameObject);
				TestHost.AnswerGate();
				Assert.Equal("https://store.example/app3", Player.LastOpenedUrl);

				// The main banner's video is handed to Handheld, with the Loading panel shown.
				Player.Click(Host.Find("MoreApps/UI/Panel/Content/MainBanner/Video"));
				Player.Step(2);
				Assert.Equal("https://youtube.com/watch?v=promo1", Handheld.LastMovie);
				Assert.True(Host.Find("MoreApps/UI/Panel/Loading").activeSelf);

				Player.Click(Host.Find("MoreApps/UI/Panel/Back"));
				Player.Step(90);
				Assert.False(Host.Find("MoreApps/UI/Panel").activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void PushBannerShowsOnTheTitleScreenUntilClosed()
		{
			using (Start())
			{
				GameObject banner = Host.Find("Push/Banner");
				Assert.True(banner.activeSelf);
				Assert.Equal(2, banner.GetComponent<RawImage>().texture.width);
				Player.Click(banner);
				Assert.Equal("https://store.example/push", Player.LastOpenedUrl);

				// The banner hides during play and returns on the title screen until its Close
				// button is clicked, after which it stays hidden.
				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Assert.False(banner.activeSelf);
				Player.Click(Host.Find("Intro/GUI/Back"));
				Player.Step(60);
				Assert.True(banner.activeSelf);

				Player.Click(Host.Find("Push/Banner/Close"));
				Assert.False(banner.activeSelf);
				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Player.Click(Host.Find("Intro/GUI/Back"));
				Player.Step(60);
				Assert.False(banner.activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void CrossPromoteVideoPlaysFromTheWatchAdButtonWithoutReward()
		{
			string onlyCrossPromote = "{\"m_Data\":[{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}";
			// The rotation index was saved when the list had three apps; the server now lists two.
			using (Start(null, h => { h.Promo.RemoteConfig["AdsPriority"] = onlyCrossPromote; PlayerPrefs.SetInt("CrossPromoAdIndex", 2); }))
			{
				// The saved rotation index 2 is out of range for the two served apps, yet video1
				// is expected to play without an exception.
				Assert.True(CrossPromoteVideo.m_Instance.IsReady());
				Assert.Equal(2, CrossPromoteVideo.m_Instance.m_Components.Count);
				TestHost.EnterFloor("Floor1", 120);
				GameObject watch = Host.Find("Game/Floor0/LockContent/WatchAd");
				Assert.True(watch.activeInHierarchy);

				Host.Tap(watch.transform.position);
				Player.Step(30);
				Assert.Equal("https://youtube.com/watch?v=video1", Handheld.LastMovie);
				// No reward follows: the lock content stays and no AdsTimer is saved.
				Assert.False(Host.Find("CrossPromoteVideo/Panel").activeSelf);
				Assert.True(Host.Find("Game/Floor0/LockContent").activeSelf);
				Assert.False(PlayerPrefs.HasKey("AdsTimer"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void SideBannerSignsOpenTheBoardWithItsCarouselAndGatedLinks()
		{
			using (Start())
			{
				TestHost.EnterFloor("Floor2a", 120);
				Transform sign = Host.Find("Game/Floor1/SideBannerSign").transform;
				// Only the sign's cloned children are apps, named by their AppName text in order.
				Assert.Equal(new[] { "SideOne", "SideTwo" }, sign.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)"))
					.Select(t => t.Find("AppName").GetComponent<TextMesh>().text));
				Assert.True(sign.Find("Background").gameObject.activeSelf);

				// Tapping the sign stops camera movement and moves the camera's x to TargetCamera.
				Host.Tap(sign.position);
				Player.Step(60);
				Assert.False(App._Instance.m_Camera.m_EnabledMovement);
				Vector3 target = sign.Find("TargetCamera").position;
				Assert.Equal(target.x, Camera.main.transform.position.x, 2);
				Transform layout = Host.Find("Game/SideBanner/Layout").transform;
				Assert.True(layout.GetChild(0).gameObject.activeSelf);
				TweenAnchorPosition first = layout.GetChild(0).Find("Mask").GetChild(0).GetComponent<TweenAnchorPosition>();
				// The first carousel slide moves to x −2; after 5.1 s its next move starts from x
				// 2.
				Assert.Equal(new Vector3(-2f, 0f, 0f), first.to);
				Player.RunSeconds(5.1f);
				Assert.Equal(new Vector3(2f, 0f, 0f), first.from);

				Player.Click(layout.GetChild(1).Find("Outline/Button").gameObject);
				TestHost.AnswerGate();
				Assert.Equal("https://store.example/side2", Player.LastOpenedUrl);

				// Closing the board gives the camera its movement back.
				Player.Click(Host.Find("Game/SideBanner/Close"));
				Player.Step(30);
				Assert.True(App._Instance.m_Camera.m_EnabledMovement);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void ASideBannerAppWhoseImageOrIconFailsIsLeftOffTheBoard()
		{
			// Each pair is a failing image path and the one app name left on the sign; each case
			// starts its own game.
			foreach (string[] failed in new[] { new[] { "/img/side2a.png", "SideOne" }, new[] { "/img/side1icon.png", "SideTwo" } })
				using (Start(null, h => h.Promo.FailingPaths.Add(failed[0])))
				{
					TestHost.EnterFloor("Floor2a", 120);
					Transform sign = Host.Find("Game/Floor1/SideBannerSign").transform;
					Assert.Equal(new[] { failed[1] }, sign.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)"))
						.Select(t => t.Find("AppName").GetComponent<TextMesh>().text));
					Host.Tap(sign.position);
					Player.Step(60);
					Assert.Equal(1, Host.Find("Game/SideBanner/Layout").transform.childCount);
					Assert.Empty(Player.Exceptions);
				}
		}

		[Fact]
		public void MenuAdShowsAfterThreeMinutesOfPlayAndPromoBannerLinksBehindTheGate()
		{
			using (Start())
			{
				GameObject menuAd = Host.Find("Intro/GUI/MenuAd/Banner");
				TestHost.EnterFloor("Floor3", 120);
				Player.Click(Host.Find("Game/App/GUI/Home"));
				Player.Step(120);
				// Before three minutes of play the menu ad stays hidden and logs why once.
				Assert.Equal(1, Logged("MenuAd_Hide_PlayedLessThen3"));
				Assert.False(menuAd.activeSelf);

				// After 180 s more, the next return home shows it and sets MenuAd to 1; its gated
				// link opens a store page and hides it.
				Player.RunSeconds(180f);
				TestHost.EnterFloor("Floor3", 120);
				Player.Click(Host.Find("Game/App/GUI/Home"));
				Player.Step(120);
				Assert.True(menuAd.activeInHierarchy);
				Assert.Equal(1, PlayerPrefs.GetInt("MenuAd"));
				Player.Click(Host.Find("Intro/GUI/MenuAd/Banner/Image"));
				TestHost.AnswerGate();
				Assert.StartsWith("https://play.google.com/store/apps/details?id=", Player.LastOpenedUrl);
				Assert.False(menuAd.activeSelf);

				AdBanner promo = Host.Find("AdBanner").GetComponent<AdBanner>();
				// The promo banner's first tween start changes within 5 s, so it slides on its
				// own.
				Vector3 slide = promo.m_Tweens[0].from;
				Player.RunSeconds(5f);
				Assert.NotEqual(slide, promo.m_Tweens[0].from);
				Player.Click(Host.Find("AdBanner/Image"));
				TestHost.AnswerGate();
				Assert.Equal("https://store.example/adbanner", Player.LastOpenedUrl);

				TestHost.EnterFloor("Floor2a", 120);
				// With the side banner board open, the promo banner's button gives the camera its
				// movement back.
				Host.Tap(Host.Find("Game/Floor1/SideBannerSign").transform.position);
				Assert.False(App._Instance.m_Camera.m_EnabledMovement);
				Player.Click(Host.Find("AdBanner/Button"));
				Assert.True(App._Instance.m_Camera.m_EnabledMovement);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
