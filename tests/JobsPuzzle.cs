using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The puzzle jobs through the program as started (HostSession against the server stand-in): a stage played from
	/// Home to its result, the rules of the round (chains, combos, the skill, fever, time-up) as the player meets them
	/// with the finger on the board's pieces, the pause menu, a round cut off while loading, and a cast's story.
	/// </summary>
	public class JobsPuzzle
	{
		/// <summary>A piece on the board: its kind and where the player sees it (screen pixels).</summary>
		sealed record Piece(int kind, int x, int y)
		{
			public string point => x + "," + y;
		}

		// ---- the way there ----

		/// <summary>A new device through the onboarding to a quiet Home (the day's login bonus closed).</summary>
		static HostSession Home(string in_name)
		{
			return JobsStart.Home(in_name);
		}

		/// <summary>Play, a normal stage, no items (the item lesson the first time), start: the round, the player's turn.</summary>
		internal static string StartRound(HostSession s)
		{
			s.Tap("m_playBtn");
			s.Tap("NormalPlayButton");
			while (s.screen.Contains("TUTORIAL_HOME_ITEMCHOICE"))
			{
				s.Tap("_confirmationButton");
			}
			string round = s.Tap("StartButton");
			Assert.Contains("scene: puzzle", round);
			Assert.Contains("[PauseButton]", round);
			return round;
		}

		/// <summary>The pieces on the board now.</summary>
		static List<Piece> Pieces(HostSession s)
		{
			return s.Do("pieces").Split('\n').Where(l => l.StartsWith("piece ")).Select(l =>
			{
				string[] words = l.Split(' ');
				string[] xy = words[2].Split(',');
				return new Piece(int.Parse(words[1]), int.Parse(xy[0]), int.Parse(xy[1]));
			}).ToList();
		}

		/// <summary>The finger goes from piece to piece (one a frame) and lets go at the last.</summary>
		static string Drag(HostSession s, params Piece[] in_path)
		{
			return s.Do("drag " + string.Join(" ", in_path.Select(p => p.point)));
		}

		/// <summary>Chains every piece of the kind on the board (at least two); how many went in.</summary>
		internal static int ChainKind(HostSession s, int in_kind)
		{
			Piece[] kind = Pieces(s).Where(p => p.kind == in_kind).ToArray();
			if (kind.Length < 2)
			{
				return 0;
			}
			Drag(s, kind);
			return kind.Length;
		}

		/// <summary>The kind (1 to 5, no special piece) with the most pieces on the board.</summary>
		internal static int CommonestKind(HostSession s)
		{
			return Pieces(s).Where(p => p.kind < 10000).GroupBy(p => p.kind).OrderByDescending(g => g.Count()).First().Key;
		}

		/// <summary>The time runs out and the result windows come one after the other at Home; each is closed. The screens,
		/// joined, until Home is quiet again. in_atResult, if given, gets the session once the result window's play data tab is tapped.</summary>
		static string TimeUpAndResult(HostSession s, Action<HostSession> in_atResult = null)
		{
			string seen = s.Do("frames 2000");
			Assert.Contains("scene: home", seen);
			for (int i = 0; i < 12 && s.screen.Contains("[return_btn]"); i++)
			{
				// The result window itself: its tabs take taps once the popups over it are closed.
				if (in_atResult != null && s.screen.Contains("[m_buttonPlayData]") && !s.Do("tap m_buttonPlayData").Contains("no active object can be tapped"))
				{
					in_atResult(s);
					in_atResult = null;
				}
				seen += s.Tap("return_btn");
			}
			Assert.DoesNotContain("[return_btn]", s.screen);
			return seen;
		}

		internal static string Label(string in_screen, string in_name)
		{
			string[] found = JobsShop.labels(in_screen, in_name);
			Assert.True(found.Length > 0, in_name + " is not on the screen:\n" + in_screen);
			return found.Last();
		}

		static long Number(string in_text)
		{
			return long.Parse(in_text.Replace(",", ""));
		}

		// ---- a stage ----

		/// <summary>A stage from Home's Play button: the round (a chain on the board), the time-up and its bonus, the result windows
		/// with the score the server recorded, its play data, Share and Retry, and Home's ranking and coins after it.</summary>
		[Fact]
		public void StagePlayedFromHomeEndsInItsResultAndTheRanking()
		{
			using HostSession s = Home("Stage");
			long coins = Number(Label(s.screen, "m_coinLabel"));
			string round = StartRound(s);
			Assert.Equal("60", Label(round, "m_timeLabel"));
			// At 6 s left, a chain of the commonest kind (its pieces' scores shown) leaves a special piece: at time-up the bonus
			// counts its 500, then takes OK, its one button.
			s.Do("frames 1650");
			int chained = ChainKind(s, CommonestKind(s));
			long chainScore = JobsShop.labels(s.screen, "m_label").Take(chained).Sum(Number);
			string bonus = s.Do("frames 200");
			Assert.Equal("500", Label(bonus, "m_labelTotalScore"));
			Assert.DoesNotContain("[_confirmationButton]", bonus);
			s.Tap("m_buttonOK");

			// The result's play data: this round's best combo, the average of the plays with a decimal (the onboarding's
			// round, left to run out, made none), and the best of them once switched. Its Share asks where to post; the
			// Twitter app is missing, which is told.
			string result = TimeUpAndResult(s, r =>
			{
				Assert.Equal(new[] { "1", "0.5" }, JobsShop.labels(r.screen, "combo"));
				// The tabs: the play data's shows no bonus line, the bonus tab's no play data.
				Assert.DoesNotContain("m_levelBonus", r.screen);
				Assert.Empty(JobsShop.labels(r.Tap("m_buttonBonus"), "combo"));
				Assert.Equal("(0%)", Label(r.screen, "m_levelBonusPercent"));
				r.Tap("m_buttonPlayData");
				Assert.Equal(new[] { "1", "1" }, JobsShop.labels(r.Tap("m_switchButtonText"), "combo"));
				Assert.Equal("RESULT_PLAYDATA_MAX", Label(r.screen, "m_switchButtonText"));
				Assert.Equal("DIALOG_SHARE_RESULT_MESSAGE", Label(r.Tap("m_buttonShareObject"), "_message"));
				Assert.Equal("DIALOG_SHARE_NOT_INSTALLED_TWITTER", Label(r.Tap("_yesButton"), "_message"));
				Assert.Contains("[m_buttonShareObject]", r.Tap("_confirmationButton"));
				// Retry puts up the item selection for another round (the hearts allow it); it is closed again.
				Assert.Contains("[StartButton]", r.Tap("m_retryButtonObj"));
			});
			long score = Number(Label(result, "m_score"));
			Assert.Equal(chainScore + 500, score);
			Assert.Equal(score, Number(Label(result, "m_highScore")));
			// The result opens on its bonus lines: the play data shows only on its tab.
			Assert.Empty(JobsShop.labels(result, "combo"));
			// Home after the result: the player's row of the weekly ranking holds the score, the coins the ones earned.
			Assert.Contains(score.ToString("#,0"), JobsShop.labels(s.screen, "m_scoreLabel"));
			Assert.Equal(coins + Number(Label(result, "m_acquisitionCoin")), Number(Label(s.screen, "m_coinLabel")));
		}

		/// <summary>A stage's items: a checked item is paid from the coins shown and unchecking gives them back; one dearer than the
		/// coins left is refused with the coin shortage dialog; the round starts with the time item's ten seconds more, the
		/// result has the score item's ten percent, and the server has taken the items' price.</summary>
		[Fact]
		public void ItemsChosenBeforeARoundArePaidWithCoinsAndTakeEffect()
		{
			using HostSession s = Home("Items");
			Assert.Equal(3000, Number(Label(s.screen, "m_coinLabel")));
			s.Tap("m_playBtn");
			s.Tap("NormalPlayButton");
			while (s.screen.Contains("TUTORIAL_HOME_ITEMCHOICE"))
			{
				s.Tap("_confirmationButton");
			}
			string time = s.Tap("TIME_PLUS_m_toggle");
			Assert.Equal(3000 - Number(Label(time, "TIME_PLUS_m_number")), Number(Label(time, "m_coinLabel")));
			Assert.NotEqual("SELECT_ITEM_EMPTY_ITEM_NAME", Label(time, "m_itemName"));
			Assert.Equal(3000, Number(Label(s.Tap("TIME_PLUS_m_toggle"), "m_coinLabel")));

			s.Tap("TIME_PLUS_m_toggle");
			s.Tap("SCORE_UP_m_toggle");
			long left = Number(Label(s.Tap("EXP_UP_m_toggle"), "m_coinLabel"));
			Assert.True(left < Number(Label(s.screen, "COIN_UP_m_number")), s.screen);
			Assert.Equal("DIALOG_LACKING_COIN_MESSAGE", Label(s.Tap("COIN_UP_m_toggle"), "_message"));
			Assert.Equal(left, Number(Label(s.screen, "m_coinLabel")));
			Assert.Contains("[StartButton]", s.Tap("_noButton"));
			Assert.DoesNotContain("_message", s.screen);

			s.Tap("StartButton");
			Assert.True(int.Parse(Label(s.Do("frames 150"), "m_timeLabel")) > 60, s.screen);
			s.Do("frames 300");
			string result = TimeUpAndResult(s);
			Assert.Equal("(10%)", Label(result, "m_itemBonusPercent"));
			Assert.Equal(left + Number(Label(result, "m_acquisitionCoin")), Number(Label(s.screen, "m_coinLabel")));
		}

		// ---- the round's rules ----

		/// <summary>The chain: a lone piece is no chain; a finger from a piece over one of another kind to one of the first
		/// kind erases the two of that kind and leaves the other; a second chain within the combo's time makes a combo of
		/// two, which runs out when no chain follows; at time-up the result has the best combo and the broken one.</summary>
		[Fact]
		public void ChainsOfOneKindEraseAndQuickChainsCombo()
		{
			using HostSession s = Home("Chains");
			StartRound(s);
			List<Piece> board = Pieces(s);

			// A lone piece: touched and let go, it stays and no combo starts.
			Piece lone = board.First();
			Assert.Equal("0", Label(Drag(s, lone, lone), "m_countLabel"));
			Assert.Contains(Pieces(s), p => p.kind == lone.kind && p.x == lone.x);

			// Two of a kind with one of another kind between them.
			board = Pieces(s);
			IGrouping<int, Piece> kind = board.Where(p => p.kind < 10000).GroupBy(p => p.kind).First(g => g.Count() >= 2);
			Piece first = kind.First(), last = kind.Last(), other = board.First(p => p.kind != kind.Key && p.kind < 10000);
			Assert.Equal("1", Label(Drag(s, first, other, last), "m_countLabel"));
			List<Piece> after = Pieces(s);
			Assert.DoesNotContain(after, p => p.kind == kind.Key && (p.x == first.x || p.x == last.x));
			Assert.Contains(after, p => p.kind == other.kind && p.x == other.x);

			// A second chain at once: a combo of two; then the combo's time (3 s) runs out.
			ChainKind(s, CommonestKind(s));
			Assert.Equal("2", Label(s.screen, "m_countLabel"));
			Assert.Equal("0", Label(s.Do("frames 120"), "m_countLabel"));

			string playData = null;
			string result = TimeUpAndResult(s, r => playData = r.screen);
			Assert.Equal("2", JobsShop.labels(playData, "combo").First());
			Assert.Equal("1", JobsShop.labels(playData, "missmatch").First());
			Assert.True(Number(Label(result, "m_score")) > 0);
		}

		/// <summary>The skill and fever: the skill button does nothing while its gauge is empty; the main cast's pieces
		/// (kind 1) fill it and a tap then uses the skill; fifty erased pieces fill the fever gauge and start a fever.
		/// The result counts one skill and one fever.</summary>
		[Fact]
		public void MainCastPiecesChargeTheSkillAndErasedPiecesStartAFever()
		{
			using HostSession s = Home("Skill");
			string round = StartRound(s);
			Assert.Contains("[UiSkillGauge(Clone)]", round);
			s.Tap("UiSkillGauge(Clone)");

			// The skill needs 15 main-cast pieces (the cast's level 1 skill); other kinds are chained while there are
			// too few of them.
			int mainCast = 0, erased = 0;
			for (int i = 0; i < 20 && mainCast < 15; i++)
			{
				int chained = ChainKind(s, 1);
				mainCast += chained;
				erased += chained > 0 ? chained : ChainKind(s, CommonestKind(s));
			}
			Assert.True(mainCast >= 15, "main cast pieces erased: " + mainCast);
			s.Tap("UiSkillGauge(Clone)");

			// Then chains of any kind up to fifty pieces and more.
			for (int i = 0; i < 20 && erased < 60; i++)
			{
				erased += ChainKind(s, CommonestKind(s));
			}
			Assert.True(erased >= 60, "pieces erased: " + erased);

			string playData = null;
			TimeUpAndResult(s, r => playData = r.screen);
			Assert.Equal("1", JobsShop.labels(playData, "skill").First());
			Assert.Equal("1", JobsShop.labels(playData, "fever").First());
		}

		/// <summary>The time-up's paid extension: offered once a week's best score exists (not in the week's first round),
		/// with that best and the player's diamonds; taken, it costs its diamonds and gives ten seconds more, and the next
		/// time-up of the round goes on to the result without asking again. A skill gauge full at time-up spins the roulette
		/// of the server's scores instead, whose score won goes on to the result.</summary>
		[Fact]
		public void TimeUpOffersTheExtensionOnceAWeeksBestExists()
		{
			using HostSession s = Home("Encore");
			StartRound(s);
			// The week's first round: the main cast's pieces fill the skill gauge, which is left unused.
			int charged = 0;
			for (int i = 0; i < 20 && charged < 15; i++)
			{
				int chained = ChainKind(s, 1);
				if (chained == 0)
				{
					ChainKind(s, CommonestKind(s));
				}
				charged += chained;
			}
			string roulette = s.Do("frames 2000");
			Assert.DoesNotContain(new[] { "[_yesButton]", "[_noButton]", "[_confirmationButton]" }, roulette.Contains);
			string[] scores = { "1,000", "2,000", "3,000", "5,000", "10,000", "20,000" };
			Assert.Equal(scores, Enumerable.Range(0, 6).Select(i => Label(roulette, "m_label_" + i)));
			Assert.Equal("PUZZLE_LASTBONUS_SKL_TALK_AFTER", Label(roulette, "m_labelTalk"));
			long won = Number(Label(roulette, "m_labelGetScore"));
			Assert.Contains(won.ToString("#,0"), scores);
			s.Tap("m_buttonOK");
			long best = Number(Label(TimeUpAndResult(s), "m_highScore"));
			Assert.True(best > won, best + " after the roulette's " + won);
			int diamonds = int.Parse(Label(s.screen, "m_cpLabel"));

			StartRound(s);
			string offer = s.Do("frames 2000");
			Assert.Contains("scene: puzzle", offer);
			Assert.Equal(best, Number(Label(offer, "m_weeklyHighScoreLabel")));
			Assert.Equal(diamonds.ToString(), Label(offer, "m_havingDiaLabel"));
			int price = int.Parse(Label(offer, "m_timeExtensionDiaLabel"));
			Assert.Contains("_message: PUZZLE_CURTAINCALL_CONFIRMATION", s.Tap("_yesButton"));
			Assert.Equal("10", Label(s.Tap("_yesButton"), "m_timeLabel"));

			string result = TimeUpAndResult(s);
			Assert.DoesNotContain("m_weeklyHighScoreLabel", result);
			Assert.Equal(diamonds - price, int.Parse(Label(s.screen, "m_cpLabel")));
		}

		// ---- the pause menu ----

		/// <summary>The pause menu holds the round (its clock stands), keeps the volume the slider set for the next
		/// round, continues the round, opens when another app comes in front, and quits the round to Home without a
		/// result.</summary>
		[Fact]
		public void PauseMenuHoldsTheRoundKeepsTheVolumeAndQuitsHome()
		{
			using HostSession s = Home("Pause");
			StartRound(s);
			string menu = s.Tap("PauseButton");
			Assert.Contains("[m_cotinueButton]", menu);
			Assert.Equal("10", Label(menu, "m_volumeLabelBGM"));
			string time = Label(menu, "m_timeLabel");
			Assert.Equal(time, Label(s.Do("frames 90"), "m_timeLabel"));
			Assert.Equal("3", Label(s.Do("slide m_volumeSliderBGM 0.3"), "m_volumeLabelBGM"));

			string going = s.Tap("m_cotinueButton");
			Assert.DoesNotContain("[m_cotinueButton]", going);
			Assert.True(int.Parse(Label(s.Do("frames 90"), "m_timeLabel")) < int.Parse(time));
			// Another app in front holds the round the same way.
			Assert.Contains("[m_cotinueButton]", s.Do("away"));
			time = Label(s.screen, "m_timeLabel");
			Assert.Equal(time, Label(s.Do("frames 90"), "m_timeLabel"));
			s.Tap("m_cotinueButton");
			Assert.True(int.Parse(Label(s.Do("frames 90"), "m_timeLabel")) < int.Parse(time));

			s.Tap("PauseButton");
			string home = s.Tap("m_quitButton");
			Assert.Contains("scene: home", home);
			Assert.Empty(JobsShop.labels(home, "m_score"));
			s.Tap("return_btn");  // the news, put up by the session's second Home

			StartRound(s);
			Assert.Equal("3", Label(s.Tap("PauseButton"), "m_volumeLabelBGM"));
		}

		// ---- a round cut off ----

		/// <summary>The app closed while a round was loading (the play's id stays saved on the device): at the next
		/// start Home asks to play it again; No (or Back) asks whether to give it up, and No (or Back) there asks again; giving it up goes on
		/// at Home and is not asked again; Yes starts the round, after which nothing is asked.</summary>
		[Fact]
		public void RoundCutOffWhileLoadingIsOfferedAgainAtHome()
		{
			string device;
			using (HostSession first = Home("Resume"))
			{
				device = first.saveDir;
			}

			CutOff(device);
			using (var s = new HostSession(device))
			{
				Assert.Contains("_message: HOME_RESTART_GAME\n", s.screen);
				Assert.Contains("_message: HOME_RESTART_GAME_RECONFIRM", s.Tap("_noButton"));
				Assert.Contains("_message: HOME_RESTART_GAME\n", s.Tap("_noButton"));
				// Back goes the same way.
				Assert.Contains("_message: HOME_RESTART_GAME_RECONFIRM", s.Do("back"));
				Assert.Contains("_message: HOME_RESTART_GAME\n", s.Do("back"));
				s.Tap("_noButton");
				string home = s.Tap("_yesButton");
				Assert.Contains("scene: home", home);
				Assert.DoesNotContain("HOME_RESTART_GAME", home);
				Assert.Contains("[m_playBtn]", home);
			}
			using (var s = new HostSession(device))
			{
				Assert.DoesNotContain("HOME_RESTART_GAME", s.screen);
			}

			CutOff(device);
			using (var s = new HostSession(device))
			{
				string round = s.Tap("_yesButton");
				Assert.Contains("scene: puzzle", round);
				Assert.Contains("[PauseButton]", round);
			}
			using (var s = new HostSession(device))
			{
				Assert.Contains("scene: home", s.screen);
				Assert.DoesNotContain("HOME_RESTART_GAME", s.screen);
			}
		}

		/// <summary>The device as a round's loading left it when the app closed: the started play's id saved.</summary>
		static void CutOff(string in_device)
		{
			string file = Path.Combine(in_device, "playerprefs.json");
			var prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
			prefs["PUZZLE_PLAY_ID"] = "i:1";
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		// ---- a cast's story ----

		/// <summary>A cast's story, from its info window in the character list: locked for a cast whose story no round
		/// has played to the revue; the main cast's (whose first round reached it) plays in the story player under its
		/// title, which ends back at the character list, as does leaving it from its pause menu.</summary>
		[Fact]
		public void StoryOfTheMainCastPlaysAndEndsAtTheCharacterList()
		{
			using HostSession s = Home("Story");
			JobsStart.MeetTheCodesCast(s);
			string cast = Label(s.screen, "m_charaName");
			string list = s.Tap("CharaListButton");
			// Each cast's info window (the first look at a cast is the character list's lesson): the other casts' stories
			// are locked.
			int casts = JobsShop.labels(list, "m_levelLabel").Count(l => l.Contains('/')), mainCell = 0;
			Assert.True(casts >= 2, list);
			for (int k = 1; k <= casts; k++)
			{
				string info = s.Tap("HomeCharactersListCell(Clone)#" + k);
				for (int i = 0; i < 12 && s.screen.Contains("TUTORIAL_"); i++)
				{
					info = s.Tap("_confirmationButton");
				}
				if (Label(info, "_charactorName") == cast)
				{
					mainCell = k;
				}
				else
				{
					Assert.Contains("_message: CHARA_INFO_UNLOCK_MESSAGE", s.Tap("_storyButton"));
					s.Tap("_confirmationButton");
				}
				// The info window's close button (the list's own comes first on the screen).
				s.Tap("return_btn#2");
			}
			Assert.True(mainCell > 0);
			string main = s.Tap("HomeCharactersListCell(Clone)#" + mainCell);
			string story = Label(main, "_storyName");
			string player = s.Tap("_storyButton");
			Assert.Contains("scene: fairytale_player", player);
			Assert.Equal(story, Label(player, "m_storyTitleLabel"));
			string back = s.Do("frames 600");
			Assert.Contains("scene: home", back);
			Assert.Contains("[return_btn]", back);
			Assert.Contains("m_levelLabel: 1/", back);

			// Played again and left from its pause menu, it ends at the character list as well.
			s.Tap("HomeCharactersListCell(Clone)#" + mainCell);
			Assert.Contains("scene: fairytale_player", s.Tap("_storyButton"));
			s.Tap("PauseButton");
			string left = s.Tap("m_quitButton");
			Assert.Contains("scene: home", left);
			Assert.Contains("m_levelLabel: 1/", left);
		}
	}
}
