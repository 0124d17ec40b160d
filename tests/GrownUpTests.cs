/*
 * Drives the running game through the grown-up area with clicks, key presses and stepped frames.
 * It then checks scene objects, PlayerPrefs, the host's mail list, and the player's console,
 * opened URLs and quit flag. Most tests reach the page through OpenGrownUps, which clicks the menu
 * button and answers the parental gate. The newsletter tests then work the fields through the
 * fixed scene paths in Subscribe and SubscribeText. StartAt restarts the game on a given data
 * path, so PlayerPrefs saved by one run are read by the next, and it can seed PlayerPrefs before
 * the first frames.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>J32-J36: the parental gate, the grown-ups page, the newsletter, the rating prompt, the privacy dialog.</summary>
	public class GrownUpTests
	{
		static Text Shown(string path) { return Host.Find(path).GetComponent<Text>(); }

		/// <summary>
		/// Opens the page as a player would. The first 70 frames let the gate panel come up before
		/// it is answered, and the next 70 let the page show after the right answer.
		/// </summary>
		static void OpenGrownUps()
		{
			Player.Click(Host.Find("Intro/GUI/GrownUps"));
			Player.Step(70);
			TestHost.AnswerGate();
			Player.Step(70);
		}

		static void Subscribe(string email)
		{
			// Sets the field's text directly and clicks without stepping a frame, so callers step
			// or poll for the result themselves.
			Host.Find("GrownUps/UI/Panel/Scroll View/SlideContent/Subscribe/InputSubscribe").GetComponent<InputField>().text = email;
			Player.Click(Host.Find("GrownUps/UI/Panel/Scroll View/SlideContent/Subscribe/ButtonSubscribe"));
		}

		static bool SubscribeText(string state)
		{
			// The button has one child per state, named Text plus the state (Sending, Done,
			// BadEmail, Subscribed); this checks whether the child for the given state is active.
			return Host.Find("GrownUps/UI/Panel/Scroll View/SlideContent/Subscribe/ButtonSubscribe/Text" + state).activeSelf;
		}

		static Host StartAt(string dataPath, Action beforeLoad = null)
		{
			TestHost.ResetEngine(); // a fresh game process
			Host host = TestHost.Start(dataPath);
			// Runs after Start but before any frame is stepped, so PlayerPrefs written here are in
			// place when the 120 start-up frames run.
			beforeLoad?.Invoke();
			Player.Step(120);
			return host;
		}

		[Fact]
		public void J32_GateAsksAQuestionAndTheRightAnswerRunsTheGrantedAction()
		{
			using (TestHost.StartGame())
			{
				Player.Click(Host.Find("Intro/GUI/GrownUps"));
				Player.Step(70);
				Assert.True(Host.Find("KidLock/Panel").activeInHierarchy);
				// The question is one digit plus one digit, for example "7 + 6 = ?"; the answer
				// itself is left to TestHost.AnswerGate.
				Assert.Matches(@"^\d \+ \d = \?$", Shown("KidLock/Panel/QuestionText").text);
				Assert.False(Host.Find("GrownUps/UI/Panel").activeSelf);

				TestHost.AnswerGate();
				Player.Step(70);
				Assert.True(Host.Find("GrownUps/UI/Panel").activeInHierarchy);
				Assert.False(Host.Find("KidLock/Panel").activeSelf);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J32_WrongAnswerBackAndEscapeRunTheDeniedActionOnly()
		{
			using (TestHost.StartGame())
			{
				int denied = 0;
				// Each pass opens the gate anew, types one digit, and leaves by a wrong answer,
				// Back, BackgroundBack or Escape. Each exit must run only the denied action and
				// open neither panel, which gives the count of 4 at the end.
				foreach (string leave in new[] { "wrong", "Back", "BackgroundBack", "Escape" })
				{
					Player.Click(Host.Find("Intro/GUI/GrownUps")); // the granted action opens the grown-ups page
					KidLock._Instance.SetAccessDeniedDelegate(() => denied++); // as the menu ad hands it over
					Player.Step(70);
					Player.Click(Host.Find("KidLock/Panel/1"));
					Player.Step();
					Assert.Equal("1", Shown("KidLock/Panel/AnswerText").text);
					Assert.True(KidLock._Instance.m_Opened); // one digit waits for the second
					if (leave == "wrong") Player.Click(Host.Find("KidLock/Panel/9")); // 19: the scene asks sums of 12 to 15
					else if (leave == "Escape") Player.PressKey(KeyCode.Escape);
					else Player.Click(Host.Find("KidLock/Panel/" + leave));
					Player.Step(70);
					Assert.False(Host.Find("KidLock/Panel").activeSelf);
					Assert.False(Host.Find("GrownUps/UI/Panel").activeSelf);
				}
				Assert.Equal(4, denied);
				Assert.True(Host.Find("Intro/GUI").activeInHierarchy); // Escape at the gate leaves the menu as it is
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J33_GrownUpsPageShowsItsTextsAndOpensItsLinks()
		{
			using (TestHost.StartGame())
			{
				OpenGrownUps();
				Assert.Equal("For grown-ups", Shown("GrownUps/UI/Panel/Title").text);
				Assert.Equal("About this game.", Shown("GrownUps/UI/Panel/Scroll View/SlideContent/Text1").text);
				Assert.Equal("Visit every floor.", Shown("GrownUps/UI/Panel/Scroll View/SlideContent/HowToPlay4/Text").text);
				Assert.Equal("Ask a grown-up for help.", Shown("GrownUps/UI/Panel/Scroll View/SlideContent/Instructions").text);
				// The page has its own camera, on while the page shows and turned off again by
				// Back.
				Assert.True(Host.Find("GrownUps/Camera").GetComponent<Camera>().enabled);

				// Each pair is a button path under SlideContent and the URL its click must hand to
				// the player. No frame is stepped, so the URL is opened within the click itself.
				foreach (var link in new[] { ("Facebook/ButtonFacebook", "https://www.vendor.example/facebook"),
					("Instagram/ButtonInstagram", "https://www.vendor.example/instagram"), ("Footer/Footer", "https://www.vendor.example") })
				{
					Player.Click(Host.Find("GrownUps/UI/Panel/Scroll View/SlideContent/" + link.Item1));
					Assert.Equal(link.Item2, Player.LastOpenedUrl);
				}

				Player.Click(Host.Find("GrownUps/UI/Panel/Back"));
				Player.Step(70);
				Assert.False(Host.Find("GrownUps/UI/Panel").activeSelf);
				Assert.False(Host.Find("GrownUps/Camera").GetComponent<Camera>().enabled);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J34_TypedAddressIsPostedToTheMailListAndReportedDone()
		{
			using (Host host = TestHost.StartGame())
			{
				OpenGrownUps();
				Subscribe("parent@example.com");
				// Right after the click the button shows Sending, and the address already sits in
				// the MailChimpService PlayerPrefs entry, a saved queue that outlives the request.
				Assert.True(SubscribeText("Sending"));
				Assert.Contains("parent@example.com", PlayerPrefs.GetString("MailChimpService"));

				// Polls up to 600 frames for Done; by then the host's list has the member and the
				// address is gone from the saved queue.
				Assert.True(Player.StepUntil(() => SubscribeText("Done"), 600));
				Assert.False(SubscribeText("Sending"));
				Assert.Equal(new[] { "parent@example.com" }, host.MailList.MembersOf("example-list"));
				Assert.DoesNotContain("parent@example.com", PlayerPrefs.GetString("MailChimpService"));

				// A quoted name and a letter outside ASCII reach the list as typed.
				foreach (string email in new[] { "\"parent\"@example.com", "jürgen@example.com" })
				{
					Subscribe(email);
					Assert.True(Player.StepUntil(() => SubscribeText("Done"), 600));
				}
				Assert.Equal(new[] { "parent@example.com", "\"parent\"@example.com", "jürgen@example.com" }, host.MailList.MembersOf("example-list"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J34_BadAddressIsRefusedAndAKnownOneIsNotAddedTwice()
		{
			using (Host host = TestHost.StartGame())
			{
				OpenGrownUps();
				// An address without an at sign and an empty one are both refused on the spot:
				// BadEmail shows with no frame stepped, and after 60 more frames the queue key was
				// never written.
				Subscribe("parent.example.com");
				Assert.True(SubscribeText("BadEmail"));
				Subscribe("");
				Assert.True(SubscribeText("BadEmail"));
				Player.Step(60);
				Assert.False(PlayerPrefs.HasKey("MailChimpService"));

				Subscribe("parent@example.com");
				Assert.True(Player.StepUntil(() => SubscribeText("Done"), 600));
				Subscribe("parent@example.com");
				Assert.True(SubscribeText("Sending"));
				// The list refuses the known member; the plug-in takes the answer as handled and drops it from its queue.
				Assert.True(Player.StepUntil(() => SubscribeText("Done"), 600));
				Assert.Equal(new[] { "parent@example.com" }, host.MailList.MembersOf("example-list"));
				Assert.DoesNotContain("parent@example.com", PlayerPrefs.GetString("MailChimpService"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J34_UnsentAddressesAreRetriedThenKeptAndResentAtTheNextStart()
		{
			// Both starts below share this data path, so the queue saved by the first run is
			// loaded by the second.
			string data = TestHost.NewDataPath();
			using (Host host = StartAt(data))
			{
				// The mail server answers with an error page: three more tries, five seconds apart, then the failure.
				Player.AddressMap["https://us4.api.mailchimp.com"] = host.Promo.BaseUrl;
				OpenGrownUps();
				Subscribe("parent@example.com");
				Assert.True(Player.StepUntil(() => Player.ConsoleLines.Any(l => l.Contains("Retry : subscribe parent@example.com")), 600));
				// The send is still Sending after the first 720 frames and finished within the
				// next 720: three retries five seconds apart outlast the first window.
				Assert.False(Player.StepUntil(() => !SubscribeText("Sending"), 60 * 12));
				Assert.True(Player.StepUntil(() => !SubscribeText("Sending"), 60 * 12));
				Assert.Equal(3, Player.ConsoleLines.Count(l => l.Contains("Retry : subscribe parent@example.com")));
				// After the failed tries the button shows Subscribed, not Done, and the address
				// stays in the saved queue.
				Assert.True(SubscribeText("Subscribed"));
				Assert.Contains("parent@example.com", PlayerPrefs.GetString("MailChimpService"));

				// An address typed just before the app closes stays saved too.
				Subscribe("other@example.com");
			}
			using (Host host = StartAt(data))
			{
				// The second start sends both saved addresses without any click. The list order is
				// not fixed, hence the sort before comparing, and ten frames later the queue is
				// written back empty.
				Assert.True(Player.StepUntil(() => host.MailList.MembersOf("example-list").Length == 2, 600));
				Assert.Equal(new[] { "other@example.com", "parent@example.com" }, host.MailList.MembersOf("example-list").OrderBy(m => m));
				Player.Step(10);
				Assert.Equal("{\"Emails\":[]}", PlayerPrefs.GetString("MailChimpService"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J34_NewsFieldSendsATypedAddressAndShowsDoneOrError()
		{
			using (Host host = TestHost.StartGame())
			{
				// This field is separate from the Subscribe one and reports through an Info label
				// reading Done or Error.
				const string news = "GrownUps/UI/Panel/Scroll View/SlideContent/News/";
				OpenGrownUps();
				Host.Find(news + "Input").GetComponent<InputField>().text = "parent@example.com";
				Player.Click(Host.Find(news + "Send"));
				Assert.True(Player.StepUntil(() => Shown(news + "Info").text == "Done", 600));
				Assert.Equal(new[] { "parent@example.com" }, host.MailList.MembersOf("example-list"));

				// A malformed address is dropped by the plug-in unanswered; an unreachable list shows the error.
				Host.Find(news + "Input").GetComponent<InputField>().text = "other.example.com";
				Player.Click(Host.Find(news + "Send"));
				Player.Step(60);
				Assert.Equal("Done", Shown(news + "Info").text);
				Player.AddressMap["https://us4.api.mailchimp.com"] = host.Promo.BaseUrl;
				Host.Find(news + "Input").GetComponent<InputField>().text = "other@example.com";
				Player.Click(Host.Find(news + "Send"));
				// Redirecting the mail API host makes the send fail: Error shows within 1800
				// frames and the list is unchanged.
				Assert.True(Player.StepUntil(() => Shown(news + "Info").text == "Error", 60 * 30));
				Assert.Equal(new[] { "parent@example.com" }, host.MailList.MembersOf("example-list"));
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J35 rating prompt ------------------------------------------------------------------------------

		static bool RatePrompt() { return Host.Find("RateAndReview/Canvas/Rate step 1").activeSelf; }

		/// <summary>Minutes of play, fast-forwarded by the game clock's time scale (fixed steps scaled alike).</summary>
		static void Play(float seconds)
		{
			// The fixed step is scaled with the time scale, so physics takes the same number of
			// steps per game second; both values are restored afterwards. Example: Play(585) runs
			// 19.5 real seconds at 30 times speed, which is 585 game seconds.
			float fixedStep = Time.fixedDeltaTime;
			Time.timeScale = 30f;
			Time.fixedDeltaTime = fixedStep * 30f;
			Player.RunSeconds(seconds / 30f);
			Time.timeScale = 1f;
			Time.fixedDeltaTime = fixedStep;
		}

		[Fact]
		public void J35_AfterTenMinutesThePromptAsksAndYesOpensTheStoreBehindTheGate()
		{
			using (TestHost.StartGame())
			{
				// Waiting 585 seconds and then 20 more puts the first prompt between 585 and 605
				// seconds of play, and that showing sets RateShowedCount to 1.
				Play(585);
				Assert.False(RatePrompt());
				Play(20);
				Assert.True(RatePrompt());
				Assert.True(Host.Find("RateAndReview/Canvas/Fader").activeSelf);
				Assert.Equal("Do you like the game?", Shown("RateAndReview/Canvas/Rate step 1/Question").text);
				Assert.Equal(1, PlayerPrefs.GetInt("RateShowedCount"));

				Player.Click(Host.Find("RateAndReview/Canvas/Rate step 1/YesButton"));
				Player.Step(70);
				Assert.False(RatePrompt());
				// Yes alone opens nothing: the store link waits for the gate, and Rated is found
				// set once the gate is answered.
				Assert.Null(Player.LastOpenedUrl);
				TestHost.AnswerGate();
				Assert.Equal("market://details?id=com.example.shoppinggame", Player.LastOpenedUrl);
				Assert.True(PlayerPrefs.HasKey("Rated"));
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J35_PromptComesAtMostThreeTimesDaysApartNeverAfterRatedAndItsLinksStayBehindTheGate()
		{
			// Each row gives the times already shown, how many days (plus an hour) ago the last
			// showing was, whether Rated is set, and whether 605 seconds of play must bring the
			// prompt. With one showing, 2 days is too soon and 3 enough; with two, 3 days is too
			// soon and 4 enough; three showings or Rated stop it.
			foreach (var (count, daysAgo, rated, shows) in new[]
			{
				(1, 2, false, false), (1, 3, false, true), (2, 3, false, false), (2, 4, false, true), (3, 30, false, false), (0, 0, true, false),
			})
				using (StartAt(TestHost.NewDataPath(), () =>
				{
					// What earlier sessions left behind.
					PlayerPrefs.SetInt("RateShowedCount", count);
					if (count > 0) PlayerPrefs.SetString("TimeShowedRate", DateTime.Now.AddDays(-daysAgo).AddHours(-1).ToString());
					if (rated) PlayerPrefs.SetInt("Rated", 1);
				}))
				{
					Play(605);
					Assert.Equal(shows, RatePrompt());
					// The count grows by one exactly when the prompt showed.
					Assert.Equal(count + (shows ? 1 : 0), PlayerPrefs.GetInt("RateShowedCount"));
				}

			using (TestHost.StartGame())
			{
				Play(605);
				Player.Click(Host.Find("RateAndReview/Canvas/Rate step 1/FeedbackButton"));
				Player.Step(70);
				Player.Click(Host.Find("KidLock/Panel/1"));
				Player.Click(Host.Find("KidLock/Panel/9")); // 19: a wrong answer
				// The wrong answer opens no link, so the feedback button must raise the gate again
				// before its link opens.
				Assert.Null(Player.LastOpenedUrl);
				Player.Click(Host.Find("RateAndReview/Canvas/Rate step 1/FeedbackButton"));
				Player.Step(70);
				TestHost.AnswerGate();
				Assert.Equal("http://www.studio.example/feedback/#contact", Player.LastOpenedUrl);

				Player.Click(Host.Find("RateAndReview/Canvas/Rate step 1/YesButton"));
				Player.Step(70);
				Player.Click(Host.Find("KidLock/Panel/1"));
				Player.Click(Host.Find("KidLock/Panel/9")); // 19: a wrong answer
				// After Yes and a wrong answer, Rated stays unset.
				Assert.False(PlayerPrefs.HasKey("Rated"));
				Assert.Empty(Player.Exceptions);
			}
		}

		// ---- J36 privacy consent ----------------------------------------------------------------------------

		[Fact]
		public void J36_PrivacyDialogAcceptSavesTheConsent()
		{
			using (TestHost.StartGame())
			{
				Player.Click(Host.Find("Intro/GUI/Privacy"));
				Player.Step();
				Assert.True(Host.Find("Protocol/Canvas/Dialog").activeInHierarchy);
				Assert.True(Host.Find("Protocol/Canvas/Background").activeSelf);
				// TextButton shows the full text in Content with no frame stepped, and
				// ReturnButton hides it again.
				Player.Click(Host.Find("Protocol/Canvas/Dialog/TextButton"));
				Assert.True(Host.Find("Protocol/Canvas/Content").activeSelf);
				Player.Click(Host.Find("Protocol/Canvas/Content/ReturnButton"));
				Assert.False(Host.Find("Protocol/Canvas/Content").activeSelf);

				Player.Click(Host.Find("Protocol/Canvas/Dialog/AcceptButton"));
				Player.Step();
				Assert.Equal(1, PlayerPrefs.GetInt("YinSi"));
				Assert.False(Host.Find("Protocol/Canvas/Dialog").activeSelf);
				Assert.False(Player.QuitRequested);
				Assert.Empty(Player.Exceptions);
			}
		}

		[Fact]
		public void J36_RefusingShowsTheToastAndQuitsAfterASecond()
		{
			using (TestHost.StartGame())
			{
				Player.Click(Host.Find("Intro/GUI/Privacy"));
				Player.Step();
				// Set before the refuse click, so the game takes its Android path and logs the
				// native toast call to the console.
				Player.Platform = RuntimePlatform.Android; // the toast is the device's
				Player.Click(Host.Find("Protocol/Canvas/Dialog/RefuseButton"));
				Assert.Contains(Player.ConsoleLines, l => l.Contains("android.widget.Toast.makeText") && l.Contains("1秒后关闭"));
				Assert.False(Host.Find("Protocol/Canvas/Dialog").activeSelf);
				// Quit is checked on both sides of one second: not yet requested after 0.9
				// seconds, requested by 1.1 seconds, and no YinSi key is saved.
				Player.RunSeconds(0.9f);
				Assert.False(Player.QuitRequested);
				Player.RunSeconds(0.2f);
				Assert.True(Player.QuitRequested);
				Assert.False(PlayerPrefs.HasKey("YinSi"));
			}
		}
	}
}
