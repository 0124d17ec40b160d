using System;
using System.IO;
using System.Linq;
using System.Threading;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>J23-J25: floor locks, the ad channels and the ad-control server. The purchase and ad checks stay in
	/// force: no test sets a key, a date or an ad timer; on the desktop the game's own no-ads branch runs.</summary>
	public class AdsTests
	{
		static GameObject Lock(int floor) { return Host.Find("Game/Floor" + floor + "/LockContent"); }

		static bool Logged(string text) { return Player.ConsoleLines.Any(l => l.Contains(text)); }


		[Fact]
		public void BuyFloorButtonOpensItsFloorOnTheNoAdsDesktopAndTheKeyLastsARestart()
		{
			string data = TestHost.NewDataPath();
			Player.EchoConsole = false;
			using (TestHost.Start(data))
			{
				Player.Step(120);
				TestHost.EnterFloor("Floor1");
				Assert.Equal(0, App._Instance.m_Camera.m_CurrentFloor);
				Assert.True(Lock(0).activeInHierarchy);
				GameObject buy = Lock(0).transform.Find("BuyFloor").gameObject;
				Assert.Equal("Unlock now", buy.transform.Find("TextUnlockNow").GetComponent<TextMesh>().text);

				Host.Tap(buy.transform.position);

				Assert.False(Lock(0).activeSelf);
				Assert.True(Lock(1).activeSelf);
				Assert.True(PlayerPrefs.HasKey("unlock_1_floor"));
				Assert.False(PlayerPrefs.HasKey("unlock_2_floor"));
				Assert.True(Logged("BuyProductID FAIL. Not initialized."));
				// The purchase record is written, holding no purchase.
				Assert.Contains("\"UnlockedFloor1\":0", File.ReadAllText(Path.Combine(data, "playerInfo.dat")));
				Assert.Empty(Player.Exceptions);
				Application.Quit();
				Player.Step();
			}
			using (TestHost.Start(data))
			{
				Player.Step(120);
				Assert.False(Lock(0).activeSelf);
				Assert.True(Lock(1).activeSelf);
				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Assert.True(Host.Find("Intro/GUI/Levels/Floor1/Unlocked").activeSelf);
				Assert.True(Host.Find("Intro/GUI/Levels/Floor2/Locked").activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void FloorThreeIsFreeAndTheWatchAdButtonRotatesChannelsButGrantsNothing()
		{
			using (TestHost.StartGame())
			{
				// Floor 3 is open without any key; the others stay locked.
				Assert.Equal(new[] { true, true, false, true }, Enumerable.Range(0, 4).Select(f => Lock(f).activeSelf));
				Assert.False(IAP.m_Instance.IsFloorLocked("unlock_3_floor"));
				Assert.True(IAP.m_Instance.IsFloorLocked(0) && IAP.m_Instance.IsFloorLocked(1) && IAP.m_Instance.IsFloorLocked(3));
				Assert.False(PlayerPrefs.HasKey("unlock_3_floor"));
				Assert.False(AdsController.m_Instance.IsUnlockedWithAds());

				// The weighted rotation of the remote priorities: 12 KIDOZ, 1 SUPERAWESOME, 1 CROSSPROMO per 14 turns.
				AdsInitialize ads = AdsInitialize.m_Instance;
				string[] turns = Enumerable.Range(0, 14).Select(i => { PlayerPrefs.SetInt("AdIndex", i); return ads.GetAdType(); }).ToArray();
				Assert.Equal(12, turns.Count(t => t == "KIDOZ"));
				Assert.Equal(new[] { "SUPERAWESOME", "CROSSPROMO" }, turns.Skip(12));
				PlayerPrefs.SetInt("AdIndex", 27);
				Assert.Equal("CROSSPROMO", ads.GetAdType());

				TestHost.EnterFloor("Floor1");
				GameObject watch = Lock(0).transform.Find("WatchAd").gameObject;
				// The cross-promo video has loaded, so the button offers an ad.
				Assert.True(watch.GetComponent<InteractableObject>().m_CanInteract);
				Assert.Equal("Unlock for free", watch.transform.Find("TextUnlockNow").GetComponent<TextMesh>().text);
				Assert.False(watch.transform.Find("TextNotAvailable").gameObject.activeSelf);

				// Turn 13 is the cross-promo video: it plays and the turn advances.
				PlayerPrefs.SetInt("AdIndex", 13);
				Host.Tap(watch.transform.position);
				Assert.Equal("https://youtube.com/watch?v=video1", Handheld.LastMovie);
				Assert.Equal(14, PlayerPrefs.GetInt("AdIndex"));
				// Turn 14 is KIDOZ, not ready: the first ready channel plays instead and the turn stays.
				Handheld.LastMovie = null;
				Host.Tap(watch.transform.position);
				Assert.Equal("https://youtube.com/watch?v=video1", Handheld.LastMovie);
				Assert.Equal(14, PlayerPrefs.GetInt("AdIndex"));
				// A Kidoz ad reported loaded (the stand-in SDK fires no event) plays at its turn and is used up:
				// the next KIDOZ turn falls back to the cross-promo video.
				ads.m_KidozReady = true;
				Handheld.LastMovie = null;
				Host.Tap(watch.transform.position);
				Assert.Null(Handheld.LastMovie);
				Host.Tap(watch.transform.position);
				Assert.Equal("https://youtube.com/watch?v=video1", Handheld.LastMovie);
				Assert.Equal(15, PlayerPrefs.GetInt("AdIndex"));

				// The video never ends here: no unlock, no 20-minute window, no countdown.
				Player.RunSeconds(3f);
				Assert.True(Lock(0).activeSelf);
				Assert.False(AdsController.m_Instance.IsUnlockedWithAds());
				Assert.False(FloorLocks.m_Instance.m_CurrentlyUnlockedWithAds);
				Assert.False(Host.Find("Game/App/GUI/AdsTimer").activeSelf);
				Assert.Equal("", FloorLocks.m_Instance.m_AdsTimer.text);
				Assert.False(Host.Find("Game/FloorLocks/UnlockAnimation").activeSelf);
				Assert.False(PlayerPrefs.HasKey("AdsTimer"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void DesktopAdChannelsTakeTheNoAdsBranch()
		{
			Player.EchoConsole = false;
			using (TestHost.Start(TestHost.NewDataPath()))
			{
				// The big banner closes only after it has been up for 2 seconds.
				Assert.True(Player.StepUntil(() => Host.Find("ADS_Center/GUI/BigBanner") != null, 60));
				Player.Step(2);
				Player.Click(Host.Find("ADS_Center/GUI/BigBanner/Close"));
				Assert.True(Host.Find("ADS_Center/GUI/BigBanner").activeSelf);
				Player.RunSeconds(2f);
				Player.Click(Host.Find("ADS_Center/GUI/BigBanner/Close"));
				Assert.False(Host.Find("ADS_Center/GUI/BigBanner").activeSelf);
				Player.Step(60);

				Assert.True(CytarenSdk.IsNoAds);
				Assert.False(Logged("Android:"));
				Assert.True(Logged("ShowBannerBottom"));
				foreach (string b in new[] { "MoreGame", "QuitGame", "YinSi" })
					Assert.False(Host.Find("Intro/GUI/" + b).activeSelf);

				// Escape asks the SDK to quit, which has nothing to do without ads; a second press waits 0.5 s.
				Player.PressKey(KeyCode.Escape);
				Player.Step(2);
				Assert.True(ADS_Center.Instance.isShow);
				Player.RunSeconds(0.6f);
				Assert.False(ADS_Center.Instance.isShow);
				Assert.False(Player.QuitRequested);

				// A tip asking for a video: the no-ads branch runs its action at once; the native ad opens and closes.
				bool given = false;
				ADS_Center.Instance.ADD_TipPanl("Unlock?", true, () => given = true);
				Player.Step();
				GameObject tip = Host.Find("TipCanvas(Clone)");
				Assert.Equal("Unlock?", tip.transform.Find("TipPanl/Title").GetComponent<Text>().text);
				Assert.True(Logged("ShowBigNative"));
				Player.Click(tip.transform.Find("TipPanl/Yes").gameObject);
				Player.Step();
				Assert.True(given);
				Assert.Null(Host.Find("TipCanvas(Clone)"));
				Assert.True(Logged("CloseBigNative"));

				// A loading panel: the action after the delay, the panel 0.2 s later; Escape is held meanwhile.
				bool loaded = false;
				ADS_Center.Instance.ADD_LoadingPanl(() => loaded = true, 1f);
				Player.Step();
				Assert.True(ADS_Center.Instance.isShow);
				Player.RunSeconds(1.05f);
				Assert.True(loaded);
				Assert.NotNull(Host.Find("LoadingCanvas(Clone)"));
				Player.RunSeconds(0.2f);
				Assert.Null(Host.Find("LoadingCanvas(Clone)"));
				Assert.False(ADS_Center.Instance.isShow);
				Assert.False(Logged("Android:"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void EachChannelPacesItsInterstitials()
		{
			TestHost.ResetEngine();
			new GameObject("CytarenSdk", typeof(CytarenSdk));
			Player.Step();
			int Count(string s) { return Player.ConsoleLines.Count(l => l.Contains(s)); }

			// Paced by 180 s from the start: nothing yet.
			CytarenSdk.Instance.ShowInterstitialTime();
			Assert.Equal(0, Count(">Interstitial<"));
			// ERSANSAN: the first interstitial at once, then none within 60 s; after 60 s the full video comes first.
			Ersansan.ShowInterstitial();
			Ersansan.ShowInterstitial();
			Assert.Equal(1, Count("Interstitial(233)"));
			Assert.Equal(0, Count("PlayFullVideo(233)"));
			// MOMOYU: one new interstitial, then none for 300 s. MGC's interstitial is not paced.
			Momoyu.ShowNewInterstitial();
			Momoyu.ShowNewInterstitial();
			Assert.Equal(1, Count("NewInterstitial(Momoyu)"));
			MengGongChang.ShowInterstitial();
			MengGongChang.ShowInterstitial();
			Assert.Equal(2, Count("Interstitial(MGC)"));

			Player.RunSeconds(61f);
			Ersansan.ShowInterstitial();
			Ersansan.ShowInterstitial();
			Assert.Equal(1, Count("PlayFullVideo(233)"));
			Assert.Equal(2, Count("Interstitial(233)"));
			Momoyu.ShowNewInterstitial();
			Assert.Equal(1, Count("NewInterstitial(Momoyu)"));

			Player.RunSeconds(120f);
			CytarenSdk.Instance.ShowInterstitialTime();
			CytarenSdk.Instance.ShowInterstitialTime();
			Assert.Equal(1, Count(">Interstitial<"));
			Assert.False(Player.QuitRequested);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AndroidStartAsksTheAdServerAndQuitsAtThePackageCheck()
		{
			TextWriter console = Console.Out;
			StringWriter server = new StringWriter();
			Player.EchoConsole = false;
			try
			{
				using (Host host = TestHost.Start(TestHost.NewDataPath()))
				{
					Console.SetOut(TextWriter.Synchronized(server));
					Player.Platform = RuntimePlatform.Android;
					AndroidJavaObject.AdChannel = "MOMOYU";
					AndroidJavaObject.ServiceId = "7";
					host.AdControl.Status = 99;
					Player.Step(120);

					Assert.True(Player.HasQuit);
					string[] lines = Player.ConsoleLines.ToArray();
					int Line(string s) { return Array.FindIndex(lines, l => l.Contains(s)); }
					Assert.True(Line("currentActivity.isNoAds()") >= 0);
					Assert.True(Line("currentActivity.getSdkType()") >= 0);
					Assert.True(Line("currentActivity.getPredefinedPackageName()") >= 0);
					Assert.True(Line("currentActivity.getPackageName()") > Line("currentActivity.getServiceId()"));
					// The start banner reached the device through the MOMOYU channel in the same frame.
					Assert.True(Line("currentActivity.showBanner(1)") >= 0);
					Assert.Equal(lines.Length - 1, Line("Application.Quit: the run ends."));
					Assert.False(CytarenSdk.IsNoAds);
					Assert.Equal(AdSdkType.MOMOYU, CytarenSdk.Instance.CurrentSdkType);
					// Nor could the signature half pass: the predefined signature decodes to nothing to compare with.
					Assert.Null(typeof(CytarenSdk).GetField("sha1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(CytarenSdk.Instance));
					// The ad status request went to the server stand-in; the run ended before its answer was read.
					Assert.True(SpinWait.SpinUntil(() => server.ToString().Contains("GET /game/getAdEnable/7/1.0"), 5000));
					Assert.DoesNotContain("getInfo", server.ToString());
					Assert.DoesNotContain(lines, l => l.Contains("fuwuqi_id"));
					Assert.False(Logged("playVideo"));
					Assert.Empty(Player.Exceptions);
				}
			}
			finally
			{
				Console.SetOut(console);
			}
		}

		[Fact]
		public void CompletionPanelAndAndroidVideoHintGrantNothing()
		{
			Player.EchoConsole = false;
			int Count(string s) { return Player.ConsoleLines.Count(l => l.Contains(s)); }
			using (TestHost.StartGame())
			{
				// The completion panel mutes the game and asks for the big native ad (none is loaded without ads),
				// then closes itself after 2 s, unmutes and brings the bottom banner back.
				GameObject done = Host.Find("ADS_Center/GUI/CompletePanel");
				int banners = Count("ShowBannerBottom");
				done.SetActive(true);
				Assert.Equal(0f, AudioListener.volume);
				Assert.True(Logged("ShowBigNative Failed"));
				Player.RunSeconds(1.9f);
				Assert.True(done.activeSelf);
				Player.RunSeconds(0.2f);
				Assert.False(done.activeSelf);
				Assert.Equal(1f, AudioListener.volume);
				Assert.True(Logged("CloseBigNative"));
				Assert.Equal(banners + 1, Count("ShowBannerBottom"));
				Assert.False(Logged("Android:"));
				Assert.Empty(Player.Exceptions);
			}
			using (TestHost.Start(TestHost.NewDataPath()))
			{
				Player.Platform = RuntimePlatform.Android;
				AndroidJavaObject.AdChannel = "HUAWEI";
				Player.Step(120);
				// The run ends at the package check in the Game scene's first frame; no frame runs after it.
				Assert.True(Player.HasQuit);
				Assert.Null(Host.Find("LoadingAdCanvas(Clone)"));

				// What the device still delivers reaches the objects left: the message dialog's callback asks for
				// storage access, which the device does not grant.
				Host.Find("AndroidMessage").SendMessage("OnMessagePopUpCallBack");
				Assert.True(Logged("message callback"));

				// A tip's video on this channel: no video is ready, so the loading hint says it failed; no reward.
				bool given = false;
				ADS_Center.Instance.ADD_TipPanl("Unlock?", true, () => given = true);
				Player.Click(Host.Find("TipCanvas(Clone)").transform.Find("TipPanl/Yes").gameObject);
				Transform hint = Host.Find("LoadingAdCanvas(Clone)").transform;
				Assert.True(hint.Find("LoadingAds").gameObject.activeSelf);
				Assert.Equal("Video Loading Fail !!", hint.Find("LoadingAds/Result").GetComponent<Text>().text);
				Assert.True(Logged("currentActivity.isVideoReady()"));
				Assert.True(Logged("currentActivity.isCn()"));
				Assert.False(Logged("playVideo"));
				Assert.False(given);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}
