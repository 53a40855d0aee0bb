using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start of the game as a player meets it, through the program as started (HostSession) against the server
	/// stand-in: a new player's onboarding, a returning player's way to Home, the lessons from Home and the
	/// menu, the Back key at Home, and the start's login branches that the checks in force stand behind.
	/// </summary>
	public class JobsStart
	{
		/// <summary>
		/// A new device through the onboarding to Home under the name: terms (refused once, then accepted), the first
		/// cast's draw, the first lesson (the high-score round, left to run out), the name, cast selection and the
		/// purchase tutorial (a heart bought with diamonds, a draw). The screens on the way, by step.
		/// </summary>
		internal static Dictionary<string, string> Onboard(HostSession s, string in_name)
		{
			var seen = new Dictionary<string, string> { ["terms"] = s.screen };
			seen["refused"] = s.Tap("_noButton");
			seen["terms again"] = s.Tap("_confirmationButton");
			s.Tap("_yesButton");
			seen["first cast"] = s.Do("swipe right");
			seen["lessons"] = s.Tap("_confirmationButton");
			for (int i = 0; i < 3; i++)
			{
				s.Tap("m_uiButtonNext");
			}
			s.Tap("_yesButton");
			for (int i = 0; i < 4; i++)
			{
				s.Tap("_confirmationButton");
			}
			// The first stage's round (a minute) runs out untouched.
			seen["first stage"] = s.Do("frames 2400");
			for (int i = 0; i < 4; i++)
			{
				s.Tap("_confirmationButton");
			}
			s.Do("type m_input " + in_name);
			s.Tap("m_okButton");
			seen["named"] = s.Tap("m_yesButton");
			seen["cast selection"] = s.Tap("_confirmationButton");
			seen["purchase tutorial"] = s.Tap("m_chooseButton");
			for (int i = 0; i < 3; i++)
			{
				s.Tap("_confirmationButton");
			}
			s.Tap("m_playBtn");
			s.Tap("_confirmationButton");
			s.Tap("_confirmationButton");
			seen["shop"] = s.Tap("m_buyHeartButton");
			seen["bought"] = s.Tap("m_buttonObj");
			s.Tap("_confirmationButton");
			s.Tap("_confirmationButton");
			s.Tap("m_gachaButton");
			for (int i = 0; i < 3; i++)
			{
				s.Tap("_confirmationButton");
			}
			s.Tap("_money_buttons_BtnFirst");
			seen["drawn"] = s.Do("swipe right");
			s.Tap("_confirmationButton");
			s.Tap("_confirmationButton");
			s.Tap("_OKButtonChara");
			s.Tap("_confirmationButton");
			seen["home"] = s.Tap("_confirmationButton");
			return seen;
		}

		/// <summary>A second cast for certain (the onboarding's draws may bring the first cast again): the early
		/// registration code's cast, met from the mailbox; back at Home.</summary>
		internal static void MeetTheCodesCast(HostSession s)
		{
			s.Tap("MailButton");
			s.Do("type m_inputField standin2016");
			s.Tap("RedeemButton");
			s.Tap("_confirmationButton");
			s.Tap("m_allGetButton");
			s.Do("swipe right");
			s.Tap("_OKButtonChara");
			s.Tap("return_btn");
		}

		/// <summary>A new device (or the given save folder's) onboarded under the name up to a quiet Home: the windows
		/// that Home puts up at the end (the day's login bonus, the tutorial's end) closed by the player.</summary>
		internal static HostSession Home(string in_name, string in_saveDir = null)
		{
			var s = new HostSession(in_saveDir);
			Onboard(s, in_name);
			while (s.screen.Contains("[return_btn]"))
			{
				s.Tap("return_btn");
			}
			Assert.Contains("scene: home", s.screen);
			Assert.DoesNotContain("TUTORIAL_", s.screen);
			return s;
		}

		[Fact]
		public void NewPlayerIsOnboardedFromTheTermsToHome()
		{
			using var s = new HostSession();
			Dictionary<string, string> seen = Onboard(s, "Alice");

			// The terms come from the server; refusing them registers nothing and leads back to them.
			Assert.Contains("scene: puzzle_tutorial", seen["terms"]);
			Assert.Contains("This is a stand-in server for development.", seen["terms"]);
			Assert.Contains("REGISTER_KIYAKU_ERROR", seen["refused"]);
			Assert.Contains("This is a stand-in server for development.", seen["terms again"]);

			// The first cast is revealed by its name in the master data, and stays the main cast.
			Assert.Contains("scene: gacha", seen["first cast"]);
			Assert.Contains("SELECT_1ST_CAST_TUTORIAL_AFTER_01", seen["first cast"]);
			string cast = JobsPuzzle.Label(seen["first cast"], "_character_name");
			Assert.Contains("m_charaName: " + cast + " / ", seen["cast selection"]);
			Assert.Equal(cast, JobsPuzzle.Label(seen["home"], "m_charaName"));

			// The movie lessons, then the first stage's round, which hands on to Home's tutorial.
			Assert.Equal("1/4", JobsPuzzle.Label(seen["lessons"], "m_pageLabel"));
			Assert.Contains("scene: home", seen["first stage"]);
			Assert.Contains("TUTORIAL_HOME_GAME_1_1", seen["first stage"]);
			Assert.Equal("Alice", JobsPuzzle.Label(seen["named"], "m_nameLabel"));
			Assert.Contains("scene: cast_selection", seen["cast selection"]);
			Assert.Contains("TUTORIAL_HOME_GAME_2_2", seen["purchase tutorial"]);

			// The purchase tutorial's hearts are paid in diamonds; then the tutorial's draw.
			Assert.Contains("m_labelProduct: 11", seen["shop"]);
			Assert.Contains("SHOP_DIALOG_PURCHASED", seen["bought"]);
			Assert.True(int.Parse(JobsPuzzle.Label(seen["bought"], "m_cpLabel")) < int.Parse(JobsPuzzle.Label(seen["shop"], "m_cpLabel")));
			Assert.Contains("TUTORIAL_HOME_PURCHASE_GACHA_2_5", seen["drawn"]);
			Assert.Contains("_character_name: ", seen["drawn"]);
			Assert.Contains("scene: home", seen["home"]);
			Assert.DoesNotContain("TUTORIAL_", seen["home"]);
			Assert.Equal("Alice", JobsPuzzle.Label(seen["home"], "m_nameLabel"));
		}

		[Fact]
		public void ReturningPlayerReachesHomeWithWhatTheServerKept()
		{
			string device;
			Dictionary<string, string> seen;
			using (var first = new HostSession())
			{
				seen = Onboard(first, "Bob");
				device = first.saveDir;
			}
			using var s = new HostSession(device);
			Assert.Contains("scene: home", s.screen);
			Assert.DoesNotContain("TUTORIAL_", s.screen);
			foreach (string name in new[] { "m_nameLabel", "m_levelLabel", "m_cpLabel", "m_coinLabel", "m_charaName" })
			{
				Assert.Equal(JobsPuzzle.Label(seen["home"], name), JobsPuzzle.Label(s.screen, name));
			}
			Assert.Equal("Bob", JobsPuzzle.Label(s.screen, "m_nameLabel"));
		}

		/// <summary>The cache clear and the title's take-over, the start held at the title (its data loads at `load`): the take-over
		/// offers the networks to sign in with and Return closes it; the cache clear keeps everything on No, and on Yes
		/// deletes the master data, the downloads and the web textures and goes back to the start, which downloads the data
		/// again and reaches Home.</summary>
		[Fact]
		public void HeldTitleTakesOverNothingAndClearsTheCacheOnYes()
		{
			string device;
			using (HostSession first = Home("Cleo"))
			{
				device = first.saveDir;
			}
			string master = Path.Combine(device, "DataCharacterBase.data"), bundle = Path.Combine(device, "AssetBundle", "first_data", "homegachastage.bundle");
			Directory.CreateDirectory(Path.Combine(device, "WebTexture"));
			using var s = new HostSession(device, in_holdAtTitle: true);
			Assert.Contains("[CacheClearButton]", s.screen);
			string choose = s.Tap("TakeOverButton");
			Assert.Equal("Login", JobsShop.label(choose, "_title"));
			Assert.Contains("[facebookBtn]", choose);
			Assert.DoesNotContain("[facebookBtn]", s.Tap("ReturnButton"));

			Assert.Equal("DIALOG_CACHE_CLEAR_CONFIRMATION", JobsShop.label(s.Tap("CacheClearButton"), "_message"));
			s.Tap("_noButton");
			Assert.True(File.Exists(master) && File.Exists(bundle));
			s.Tap("CacheClearButton");
			Assert.Equal("DIALOG_CACHE_CLEARED", JobsShop.label(s.Tap("_yesButton"), "_message"));
			Assert.False(File.Exists(master) || File.Exists(bundle) || Directory.Exists(Path.Combine(device, "WebTexture")));
			Assert.Contains("[TakeOverButton]", s.Tap("_confirmationButton"));
			Assert.Equal("Cleo", JobsPuzzle.Label(s.Do("load"), "m_nameLabel"));
			Assert.True(File.Exists(master) && File.Exists(bundle));
		}

		/// <summary>A lesson from Home's tutorial button: quit from its pause menu and started again, its round cleared by a
		/// chain, back at Home the news with the server's banners, the lesson's prize in the mailbox; How to play from the
		/// menu leads back to the menu.</summary>
		[Fact]
		public void LessonsOpenFromHomeAndTheMenuAndAClearedOneSendsItsPrize()
		{
			using var s = new HostSession();
			Onboard(s, "Cleo");

			string lessons = s.Tap("TutorialButton");
			Assert.Equal("1/8", JobsPuzzle.Label(lessons, "m_pageLabel"));
			// Past the tutorial, the lessons offer no Skip; the first page no Prev (the last no Next, below).
			Assert.DoesNotContain(new[] { "[m_uiButtonPrev]", "[m_uiButtonSkip]" }, lessons.Contains);
			// Quit from its pause menu, a lesson goes back to the lessons; it is then started again.
			for (int round = 0; round < 2; round++)
			{
				s.Tap("_yesButton");
				for (int i = 0; i < 3; i++)
				{
					s.Tap("_confirmationButton");
				}
				if (round == 0)
				{
					s.Tap("PauseButton");
					Assert.Equal("1/8", JobsPuzzle.Label(s.Tap("m_quitButton"), "m_pageLabel"));
				}
			}
			Assert.Contains("TUTORIAL_PUZZLE_MOVIE_001_INSTRUCTION", s.Do("frames 60"));
			JobsPuzzle.ChainKind(s, JobsPuzzle.CommonestKind(s));
			string screen = s.screen;
			Assert.Contains("MATCH!", screen);
			Assert.Equal("1/8", JobsPuzzle.Label(screen, "m_pageLabel"));
			Assert.Contains("scene: home", s.Tap("m_uiButtonBack"));
			// The session's second Home puts up the news, the server's banners; one shows its page. Closed, it goes.
			Assert.EndsWith("/web/notice", JobsPuzzle.Label(s.Tap("UiBanner(Clone)#2"), "_webView"));
			s.Do("back");
			Assert.DoesNotContain("[return_btn]", s.Tap("return_btn"));
			Assert.Contains("m_message1: Lesson: two pieces", s.Tap("MailButton"));
			s.Tap("return_btn");

			s.Tap("m_menuButton");
			Assert.Equal("1/8", JobsPuzzle.Label(s.Tap("HomeMenuTopCell(Clone)#2"), "m_pageLabel"));
			for (int i = 0; i < 7; i++)
			{
				screen = s.Tap("m_uiButtonNext");
			}
			Assert.Equal("8/8", JobsPuzzle.Label(screen, "m_pageLabel"));
			Assert.DoesNotContain("[m_uiButtonNext]", screen);
			screen = s.Tap("m_uiButtonBack");
			Assert.Contains("scene: home", screen);
			Assert.Contains("_name: MENU_HOW_TO_PLAY", screen);
		}

		/// <summary>A new player who skips the lessons from their first page is at Home at once, under the default name,
		/// with the day's login bonus; Home's tutorial then takes over.</summary>
		[Fact]
		public void NewPlayerWhoSkipsTheLessonsIsAtHomeUnderTheDefaultName()
		{
			using var s = new HostSession();
			s.Tap("_yesButton");
			s.Do("swipe right");
			Assert.Equal("1/4", JobsPuzzle.Label(s.Tap("_confirmationButton"), "m_pageLabel"));
			string home = s.Tap("m_uiButtonSkip");
			Assert.Contains("scene: home", home);
			Assert.Equal(Telrorex.Constants.c_defaultUserName, JobsPuzzle.Label(home, "m_nameLabel"));
			Assert.Equal("Login bonus, day 1", JobsPuzzle.Label(home, "m_labelTalk"));
			Assert.Contains("TUTORIAL_HOME_GAME_1_1", s.Tap("return_btn"));
		}

		[Fact]
		public void BackAtHomeAsksAndQuitsOnYes()
		{
			using var s = new HostSession();
			Assert.Contains("m_labelTalk: Login bonus, day 1", Onboard(s, "Dan")["home"]);
			// Back closes the windows in front (the day's login bonus, then "tutorial cleared"), then asks whether to quit.
			string screen = s.Do("back");
			Assert.DoesNotContain("m_labelTalk", screen);
			Assert.Contains("[return_btn]", screen);
			screen = s.Do("back");
			Assert.DoesNotContain("[return_btn]", screen);
			Assert.DoesNotContain("DIALOG_BACKBUTTON_END", screen);
			Assert.Contains("_message: DIALOG_BACKBUTTON_END", s.Do("back"));
			Assert.DoesNotContain("DIALOG_BACKBUTTON_END", s.Tap("_noButton"));
			Assert.Contains("_message: DIALOG_BACKBUTTON_END", s.Do("back"));
			Assert.Contains("the game has quit", s.Tap("_yesButton"));
		}

		/// <summary>A device whose account the server does not know: the login is refused and, the service having
		/// ended, the error is the closing announcement; its one button asks the server again, and Home is never reached.</summary>
		[Fact]
		public void RefusedLoginStaysBehindTheAnnouncement()
		{
			string device;
			using (var first = new HostSession())
			{
				Onboard(first, "Eve");
				device = first.saveDir;
			}
			string prefs = Path.Combine(device, "playerprefs.json");
			File.WriteAllText(prefs, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(prefs), "\"account_id\":\"s:\\d+\"", "\"account_id\":\"s:1\""));
			using var s = new HostSession(device);
			Assert.Contains("_message: ERROR_NETWORK_ANNOUCEMENT_MESSAGE", s.screen);
			Assert.Contains("_message: ERROR_NETWORK_ANNOUCEMENT_MESSAGE", s.Tap("_confirmationButton"));
			Assert.DoesNotContain("m_cpLabel", s.screen);
		}
	}
}
