using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Telrorex;
using Telrorex.Network;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The ranking-up window after a game (UiWindowFactory.OpenRankingUp), in the test's own world: its prefab
	/// carries the window, and the cells of its table are the weekly ranking's rows.
	/// </summary>
	public class RankingUpWindowTests : World
	{
		public RankingUpWindowTests()
		{
			EngineHost.RegisterPrefab("WindowRankingUp", typeof(HomeRankingUp));
			EngineHost.RegisterPrefab("HomeFriendCell", typeof(HomeFriendCell));
			foreach (string name in Enum.GetNames(typeof(CommonContainer.eAtlasFile)))
			{
				EngineHost.RegisterPrefab("Atlas" + name, typeof(UIAtlas));
			}
			GameObject resident = new GameObject("Resident");
			UnityEngine.Object.DontDestroyOnLoad(resident);
			resident.AddComponent<Telrorex.UiManager>();
			// The common container's atlases (the cells' icons come from the small icon atlas), each given with its prefab.
			GameObject common = new GameObject("CommonContainer");
			common.SetActive(false);
			common.transform.SetParent(resident.transform, false);
			CommonContainer container = common.AddComponent<CommonContainer>();
			EngineHost.FillSerializedFields(common);
			container.m_atlasFileArray = Enum.GetNames(typeof(CommonContainer.eAtlasFile)).Select(name => EngineHost.Placeholder("Atlas" + name))
				.Select(atlas => new CommonContainer.AtlasFile { m_prefab = atlas, m_atlas = atlas.GetComponent<UIAtlas>() }).ToArray();
			common.SetActive(true);
		}

		[Fact]
		public void RankingUpWindowShowsTheTableItIsGiven()
		{
			RankingTable table = new RankingTable
			{
				high_score = 12345, before_score = 900, before_ranking = 3, now_ranking = 1, user_index = 0, before_index = 2,
				ranking_tbl_user_id = new[] { TelrorexComm.userData.user_id, 77, 78 },
				ranking_tbl_score = new long[] { 12345, 9000, 800 },
				ranking_tbl_ranking = new[] { 1, 2, 3 },
				ranking_tbl_name = new[] { "Me", "Rival", "Friend" },
				ranking_tbl_use_character_id = new[] { 1, 2, 3 },
				ranking_tbl_set_award_id = new[] { 0, 0, 0 },
				ranking_tbl_time_till_present = new[] { 0, 0, 60 },
			};
			Framework.UiWindowHandle handle = UiWindowFactory.OpenRankingUp(HomeRankingUp.eRankingType.rival, table);
			HomeRankingUp window = (HomeRankingUp)handle.Instance;
			// The cell the prefab names.
			typeof(HomeRankingUp).GetField("m_cellPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, EngineHost.Placeholder("HomeFriendCell"));
			Assert.True(EngineHost.RunUntil(() => window.Opened, 100));
			EngineHost.Frame();

			Assert.Equal("3", label(window, "m_beforeRankLabel"));
			Assert.Equal("1", label(window, "m_nowRankLabel"));
			Assert.Equal("12,345", label(window, "m_scoreLabel"));
			Assert.False(window.transform.Find("m_friendTitleObj").gameObject.activeSelf);
			Assert.True(window.transform.Find("m_rivalTitleObj").gameObject.activeSelf);
			HomeFriendCell[] cells = window.GetComponentsInChildren<HomeFriendCell>();
			Assert.Equal(new[] { "1 Me 12,345", "2 Rival 9,000", "3 Friend 800" },
				cells.Select(c => label(c, "m_rankLabel") + " " + label(c, "m_nameLabel") + " " + label(c, "m_scoreLabel")));
			// The player's own row is marked; its heart, and one not yet due, cannot be sent.
			Assert.Equal(new[] { true, false, false }, cells.Select(c => c.transform.Find("m_myselfObj").gameObject.activeSelf));
			Assert.Equal(new[] { false, true, false }, cells.Select(c => c.transform.Find("m_heartButton").GetComponent<UIButton>().isEnabled));
			Assert.Empty(errors);
		}

		static string label(Component in_root, string in_child)
		{
			return in_root.transform.Find(in_child).GetComponent<UILabel>().text;
		}
	}
	/// <summary>
	/// The jobs of Home and its menu, through the program as started (HostSession) against the server stand-in, each
	/// on a new player onboarded through the game: the start-up popups, events, rankings, missions, the cast, the
	/// room, options, language, rename, web pages, personal data and awards, social login and invites.
	/// </summary>
	public class JobsHome
	{
		/// <summary>
		/// A new device onboarded through the game under the name (terms, first cast, the first lesson's round, the
		/// name, cast selection, the purchase tutorial) up to Home, whose first start-up popup is the day's login
		/// bonus; the screens at Home with the popup (greeting) and after it is closed.
		/// </summary>
		static HostSession Home(string in_name, out string out_greeting, string in_server = null)
		{
			var s = new HostSession(null, null, in_server);
			out_greeting = JobsStart.Onboard(s, in_name)["home"];
			Assert.Contains("scene: home", out_greeting);
			Assert.Contains("m_labelTalk: ", out_greeting);
			// Then the other start-up popups (the tutorial's end), each closed by the player.
			while (s.Tap("return_btn").Contains("[return_btn]"))
			{
			}
			Assert.DoesNotContain("m_labelTalk: ", s.screen);
			return s;
		}

		static HostSession Home(string in_name)
		{
			return Home(in_name, out _);
		}

		/// <summary>The name on the status bar (the last name on Home; ranking rows come before it).</summary>
		static string statusName(string in_screen)
		{
			return JobsShop.labels(in_screen.Substring(in_screen.IndexOf("[MultiplayButton]")), "m_nameLabel")[0];
		}

		/// <summary>The collection event that the server holds: its button at Home opens its box (round, condition, the
		/// event's help page the first time, the player's place in its ranking: none yet), and the Play button asks
		/// between a normal and an event play, whose round ends in the box again and a place in the ranking; a full box
		/// gives its prize and the next box.</summary>
		[Fact]
		public void CollectionEventShowsItsBoxAndItsPlayStartsARound()
		{
			using HostSession s = Home("Eve");
			string box = s.Tap("m_genericEventButton");
			Assert.Equal("1", JobsShop.label(box, "m_labelNumberOfBox"));
			Assert.Equal("Collect the six props of a box for its prize.", JobsShop.label(box, "m_labelPresentCondition"));
			Assert.EndsWith("/web/event_help", JobsShop.label(box, "_webView"));
			s.Do("back");
			string unranked = s.Tap("EventRankingButton");
			Assert.Equal(new[] { "--" }, JobsShop.labels(unranked.Substring(unranked.IndexOf("m_rankingLabel: ")), "m_rankLabel"));
			s.Do("back");
			Assert.EndsWith("/web/event_reward", JobsShop.label(s.Tap("BonusDetailButton"), "_webView"));
			s.Do("back");
			s.Tap("return_btn");

			s.Tap("m_playBtn");
			Assert.Contains("[EventPlayButton]", s.screen);
			Assert.Contains("[StartButton]", s.Tap("EventPlayButton"));
			Assert.Contains("scene: puzzle", s.Tap("StartButton"));

			// The round's result brings the box again; its ranking lists the player first with the prop dropped, in the top
			// list and, from the other tab, in the list around the player; the ranking's prizes page is the server's.
			s.Do("frames 2000");
			for (int i = 0; i < 12 && !s.screen.Contains("[EventRankingButton]"); i++)
			{
				s.Tap("return_btn");
			}
			string ranking = s.Tap("EventRankingButton");
			string rows = ranking.Substring(ranking.IndexOf("m_rankingLabel: "));
			Assert.Equal(new[] { "1", "1" }, JobsShop.labels(rows, "m_rankLabel"));
			Assert.Equal(new[] { "Eve", "Eve" }, JobsShop.labels(rows, "m_nameLabel"));
			Assert.Equal(new[] { "1EVENT_BOX_NUM", "1EVENT_BOX_NUM" }, JobsShop.labels(rows, "m_pointLabel"));
			Assert.DoesNotContain("Eve", between(rows, "[Top100_m_button]", "[MyRanking_m_button]"));
			Assert.Contains("m_nameLabel: Eve", between(s.Tap("MyRanking_m_button"), "[Top100_m_button]", "[MyRanking_m_button]"));
			Assert.EndsWith("/web/event_ranking_reward", JobsShop.label(s.Tap("RankingBonusButton"), "_webView"));

			// Five event rounds more fill the box of six props: its prize is in the mailbox, and the box is the second one.
			s.CloseStartupPopups();
			for (int round = 0; round < 5; round++)
			{
				s.Tap("m_playBtn");
				s.Tap("EventPlayButton");
				s.Tap("StartButton");
				s.Do("frames 2000");
				s.CloseStartupPopups();
			}
			Assert.Equal("2", JobsShop.label(s.Tap("m_genericEventButton"), "m_labelNumberOfBox"));
			s.Tap("return_btn");
			Assert.Contains("Collection box complete", JobsShop.labels(s.Tap("MailButton"), "m_message1"));
		}

		static string between(string in_screen, string in_from, string in_to)
		{
			int from = in_screen.IndexOf(in_from);
			return in_screen.Substring(from, in_screen.IndexOf(in_to) - from);
		}

		/// <summary>The ranking panels: friends (the player's own row) and the cast ranking (its help page), each opened
		/// and closed by its button, or closed by the close button.</summary>
		[Fact]
		public void RankingPanelsSwitchBetweenFriendsAndCasts()
		{
			using HostSession s = Home("Finn");
			string friends = s.Tap("triggerButton");
			Assert.Equal("HOME_FRIEND_RANKING", JobsShop.label(friends, "m_rankingTitle"));
			Assert.Contains("Finn", JobsShop.labels(friends.Substring(0, friends.IndexOf("[MultiplayButton]")), "m_nameLabel"));
			Assert.Equal("HOME_CAST_RANKING", JobsShop.label(s.Tap("CastRankingButton"), "m_rankingTitle"));
			Assert.EndsWith("/web/cast_ranking_help", JobsShop.label(s.Tap("CastRankingHelpButton"), "_webView"));
			s.Tap("return_btn");
			// Closed by its close button, then by its own button again; each opens again.
			Assert.Equal("HOME_RANKING", JobsShop.label(s.Tap("RankingCloseButton"), "m_rankingTitle"));
			Assert.Equal("HOME_FRIEND_RANKING", JobsShop.label(s.Tap("triggerButton"), "m_rankingTitle"));
			Assert.Equal("HOME_RANKING", JobsShop.label(s.Tap("triggerButton"), "m_rankingTitle"));
			Assert.Equal("HOME_CAST_RANKING", JobsShop.label(s.Tap("CastRankingButton"), "m_rankingTitle"));
		}

		/// <summary>Home's first-missions button is there while one is left (the poster's: this server holds no poster);
		/// the daily missions fill from the server's mission list, with the plays of the day counted (the first lesson's
		/// round was one); a mission's dialog tells the same.</summary>
		[Fact]
		public void DailyMissionListFillsFromItsResponse()
		{
			using HostSession s = Home("Gus");
			s.Tap("MissionButton");
			string list = s.Tap("m_buttonDailyMission");
			Assert.Equal(new[] { "Play once today", "Play three times today", "MISSION_DAILY" }, JobsShop.labels(list, "m_titleLabel"));
			Assert.Equal(new[] { "1/1", "1/3" }, JobsShop.labels(list, "m_progressLabel"));
			Assert.Equal(new[] { "100", "1" }, JobsShop.labels(list, "m_prizeNumLabel"));
			string dialog = s.Tap("HomeOrderCell(Clone)#2");
			Assert.Equal("Play three times today", JobsShop.label(dialog, "_title"));
			Assert.Equal("Play a stage three times today.", JobsShop.label(dialog, "_message"));
		}

		/// <summary>The character list and a cast's info (a locked skill level's hint, a skill up ticket used); the other cast (after the first
		/// visit's balloons) becomes the main cast, which Home then shows.</summary>
		[Fact]
		public void AnotherCastBecomesTheMainCastFromItsInfo()
		{
			using HostSession s = Home("Hal");
			JobsStart.MeetTheCodesCast(s);
			string main = JobsShop.label(s.screen, "m_charaName");
			Assert.True(JobsShop.labels(s.Tap("CharaListButton"), "m_levelLabel").Length >= 2);
			string info = s.Tap("HomeCharactersListCell(Clone)#2");
			string other = JobsShop.label(info, "_charactorName");
			Assert.NotEqual(main, other);
			while (s.screen.Contains("TUTORIAL_HOME_CHARALIST_"))
			{
				s.Tap("_confirmationButton");
			}
			// A skill level not reached yet tells, when tapped, how to reach it.
			Assert.Contains("_title: HOW TO LEVEL UP SKILL", s.Tap("lockBtn"));
			Assert.DoesNotContain("HOW TO LEVEL UP SKILL", s.Tap("_confirmationButton"));
			// The code's skill up ticket raises the skill a level, and is then used up; the info opened again has that level's page open.
			Assert.Equal("1/5", JobsShop.label(s.screen, "_skillLevel"));
			int locked = s.screen.Split("[lockBtn]").Length;
			Assert.Equal("CHARA_INFO_SKILL_UP_ITEM", JobsShop.label(s.Tap("_skillUpButton"), "_message"));
			Assert.Equal("2/5", JobsShop.label(s.Tap("_yesButton"), "_skillLevel"));
			Assert.Equal("CHARA_INFO_SKILL_LEVEL_UP", JobsShop.label(s.Tap("_confirmationButton"), "_message"));
			Assert.DoesNotContain("[_skillUpButton]", s.Tap("_confirmationButton"));
			s.Tap("return_btn#2");
			Assert.Equal(locked - 1, s.Tap("HomeCharactersListCell(Clone)#2").Split("[lockBtn]").Length);
			Assert.Equal(other, JobsShop.label(s.Tap("_titleRoleButton"), "m_charaName"));
		}

		/// <summary>The room: its frame's switches; an item drawn from the room gacha is in the warehouse; exchanging it for points takes it
		/// out (the server's count too) and the points are the point shop's.</summary>
		[Fact]
		public void RoomItemExchangeChangesTheWarehouseCounts()
		{
			using HostSession s = Home("Ida");
			s.Tap("RoomButton");
			Assert.Equal(new[] { "ROOM_MENU_BACK", "ROOM_MENU_WAREHOUSE", "ROOM_MENU_GACHA" }, JobsShop.labels(s.screen, "m_label"));
			// The frame's switches: the cast's bonus gauges shown, the cast put away with its bonus button, and every
			// button hidden until the next touch.
			Assert.Equal("ROOM_PUZZLE_BONUS_HIDE", JobsShop.label(s.Tap("m_bonusButtonObj"), "m_bonusButtonLabel"));
			string away = s.Tap("m_castDispButtonObj");
			Assert.Equal("ROOM_CAST_DISP_ON", JobsShop.label(away, "m_castDispLabel"));
			Assert.DoesNotContain("[m_bonusButtonObj]", away);
			string hidden = s.Tap("m_buttonHideButtonObj");
			Assert.DoesNotContain("[m_castDispButtonObj]", hidden);
			Assert.DoesNotContain("[RoomMenuButton(Clone)]", hidden);
			Assert.Contains("[m_castDispButtonObj]", s.Tap("m_buttonHideInfoObj"));
			Assert.Contains("[RoomMenuButton(Clone)]", s.screen);
			Assert.DoesNotContain("RoomWarehouseCell", s.Tap("RoomMenuButton(Clone)#2"));
			s.Tap("return_btn");
			s.Tap("RoomMenuButton(Clone)#3");
			while (s.screen.Contains("TUTORIAL_HOME_GACHA_"))
			{
				s.Tap("_confirmationButton");
			}
			// The room's gacha button puts up the gacha selector, one page at a time; Back closes it to Home.
			Assert.Equal(new[] { "Furniture for your room." }, JobsShop.labels(s.Tap("Room_m_button"), "_baloon_label"));
			s.Tap("_money_buttons_BtnFirst");
			s.Tap("_yesButton");
			string item = JobsShop.label(s.Tap("_tapButton"), "_item_name");
			s.Tap("_BackButtonItem");
			Assert.DoesNotContain("_baloon_label", s.Do("back"));
			Assert.Contains("[ShopMoneyButton]", s.screen);

			s.Tap("RoomButton");
			string warehouse = s.Tap("RoomMenuButton(Clone)#2");
			Assert.Equal(new[] { item }, JobsShop.labels(warehouse, "m_nameLabel").Where(n => n == item));
			Assert.Equal("1", JobsShop.labels(warehouse, "m_numLabel").Single());
			string exchange = s.Tap("RoomWarehouseCell(Clone)");
			Assert.Equal("1", JobsShop.label(exchange, "m_exchangeNumLabel"));
			string points = JobsShop.label(exchange, "m_pointLabel");
			Assert.Empty(JobsShop.labels(s.Tap("YesButton"), "m_numLabel"));
			s.Tap("return_btn");
			Assert.DoesNotContain("RoomWarehouseCell", s.Tap("RoomMenuButton(Clone)#2"));
			s.Tap("return_btn");
			// Home's third start in the run brings the news first.
			Assert.EndsWith("/web/notice", JobsShop.label(s.Tap("RoomMenuButton(Clone)"), "_webView"));
			s.Tap("return_btn");
			Assert.Equal(points, JobsShop.label(s.Tap("PointShopButton"), "m_pointsLabel"));
		}

		/// <summary>Options: the music volume is kept, and shown again at the next start.</summary>
		[Fact]
		public void MusicVolumeIsKeptForTheNextStart()
		{
			string device;
			using (HostSession s = Home("Jo"))
			{
				s.Tap("m_menuButton");
				Assert.Equal("10", JobsShop.label(s.Tap("HomeMenuTopCell(Clone)#1"), "_bgmLabel"));
				Assert.Equal("3", JobsShop.label(s.Do("slide _bgm 0.3"), "_bgmLabel"));
				s.Tap("return_btn#2");
				device = s.saveDir;
			}
			using var again = new HostSession(device);
			again.Tap("m_menuButton");
			Assert.Equal("3", JobsShop.label(again.Tap("HomeMenuTopCell(Clone)#1"), "_bgmLabel"));
		}

		/// <summary>Language: English is sent to the server and the game logs in again from the title, in English.</summary>
		[Fact]
		public void LanguageChangeLogsInAgainInTheNewLanguage()
		{
			using HostSession s = Home("Kai");
			string japanese = JobsShop.label(s.screen, "m_charaName");
			s.Tap("m_menuButton");
			s.Tap("HomeMenuTopCell(Clone)#11");
			string english = JobsShop.label(s.Tap("English"), "m_charaName");
			Assert.NotEqual(japanese, english);
			Assert.StartsWith("Cast ", english);
			Assert.Contains("scene: home", s.screen);
			Assert.DoesNotContain("[English]", s.screen);
			using var again = new HostSession(s.saveDir);
			Assert.Equal(english, JobsShop.label(again.screen, "m_charaName"));
		}

		/// <summary>The name given at the onboarding is the player's; a rename sends the new name, which the status
		/// shows and the server keeps.</summary>
		[Fact]
		public void NameEntryAndRenameSendTheNameAndShowIt()
		{
			using HostSession s = Home("Lea");
			Assert.Equal("Lea", statusName(s.screen));
			s.Tap("m_menuButton");
			s.Tap("HomeMenuTopCell(Clone)#7");
			s.Do("type m_input Leandra");
			Assert.Contains("Leandra", JobsShop.labels(s.Tap("m_okButton"), "m_nameLabel"));
			s.Tap("m_yesButton");
			Assert.Equal("Leandra", statusName(s.Tap("_confirmationButton")));
			using var again = new HostSession(s.saveDir);
			Assert.Equal("Leandra", statusName(again.screen));
		}

		/// <summary>The menu's web pages (Back closes each), Home's information and event pages and its banners show the pages
		/// the server names; the gacha's banner puts up the gacha.</summary>
		[Fact]
		public void WebPagesShowTheServersPages()
		{
			using HostSession s = Home("Max");
			foreach ((int cell, string page) in new[] { (5, "/web/event"), (6, "/web/notice"), (10, "/web/credit"), (12, "/web/privacy"), (13, "/web/terms") })
			{
				s.Tap("m_menuButton");
				Assert.EndsWith(page, JobsShop.label(s.Tap("HomeMenuTopCell(Clone)#" + cell), "_webView"));
				// Back closes the page (its return button), then the menu's button the menu.
				Assert.DoesNotContain("_webView", s.Do("back"));
				s.Tap("return_btn");
			}
			Assert.EndsWith("/web/notice", JobsShop.label(s.Tap("InformationButton"), "_webView"));
			s.Tap("return_btn");
			Assert.EndsWith("/web/event", JobsShop.label(s.Tap("EventButton"), "_webView"));
			s.Tap("return_btn");

			// Home's banners (their pictures from the server's banner folder): the second shows its page, the first
			// puts up the gacha.
			Assert.EndsWith("/web/notice", JobsShop.label(s.Tap("01"), "_webView"));
			s.Tap("return_btn");
			Assert.Contains("_title1: GACHA_SELECT_NORMAL", s.Tap("00"));
		}

		/// <summary>Personal data (from the server's record) and the awards, an award's name shown when it is tapped; the window
		/// closed by its return button or Back leaves Home's status bar.</summary>
		[Fact]
		public void PersonalDataAndAwards()
		{
			using HostSession s = Home("Ned");
			int casts = s.Tap("CharaListButton").Split('\n').Count(l => l.StartsWith("m_levelLabel: ") && l.Contains('/'));
			s.Tap("return_btn");
			string data = s.Tap("PersonalDataButton");
			Assert.Equal("Ned", JobsShop.label(data, "m_playerName"));
			Assert.Equal("Lv.1", JobsShop.label(data, "m_playerLevel"));
			Assert.Equal(JobsShop.label(data, "m_castName"), JobsShop.label(s.screen, "m_charaName"));
			Assert.Equal(casts.ToString(), JobsShop.label(data, "m_ownCasts"));
			// The onboarding's round cleared the daily mission "Play once today".
			Assert.Equal("1", JobsShop.label(data, "m_cleardMissions"));
			s.Tap("m_awardButton");
			Assert.Equal("称号2", JobsShop.labels(s.Tap("UiAwardIcon(Clone)#2"), "m_nameLabel").Last());
			s.Do("back");
			Assert.DoesNotContain("m_playerName", s.Tap("return_btn"));
			Assert.Equal("Ned", JobsShop.label(s.Tap("PersonalDataButton"), "m_playerName"));
			Assert.Contains("[PersonalDataButton]", s.Do("back"));
			Assert.DoesNotContain("m_playerName", s.screen);
		}

		/// <summary>Social login from the menu: Facebook and Google Play are offered (no Game Center); with no network
		/// signed in, the choice links nothing and the menu still offers the login.</summary>
		[Fact]
		public void SocialLoginOffersItsNetworksAndLinksNothingWhenNotSignedIn()
		{
			using HostSession s = Home("Ola");
			s.Tap("m_menuButton");
			string choose = s.Tap("HomeMenuTopCell(Clone)#8");
			Assert.Contains("[facebookBtn]", choose);
			Assert.Contains("[googlePlayBtn]", choose);
			Assert.DoesNotContain("[gameCenterBtn]", choose);
			string after = s.Tap("facebookBtn");
			Assert.DoesNotContain("[facebookBtn]", after);
			Assert.Contains("TITLE_BTN_LOGIN", JobsShop.labels(after, "_name"));
			s.Tap("HomeMenuTopCell(Clone)#8");
			Assert.Contains("TITLE_BTN_LOGIN", JobsShop.labels(s.Tap("googlePlayBtn"), "_name"));
		}

		/// <summary>The invite window offers the share link (Facebook invites only under a Facebook login); a new player
		/// whose phone opens the game from that link is onboarded, and both players find the invitation's present in
		/// their mailboxes, the new player's once only; the inviter's own link is refused.</summary>
		[Fact]
		public void InviteLinkRewardsTheInviterAndTheNewPlayer()
		{
			string inviter, link;
			using (HostSession s = Home("Pia"))
			{
				inviter = s.saveDir;
				string invite = s.Tap("MultiplayButton");
				Assert.Contains("[inviteNormalBtn]", invite);
				Assert.DoesNotContain("[inviteFacebookBtn]", invite);
				link = JobsShop.label(s.Tap("inviteNormalBtn"), "shared");
			}
			using (var s = new HostSession(null, link))
			{
				JobsStart.Onboard(s, "Quin");
				s.CloseStartupPopups();
				Assert.Single(JobsShop.labels(s.Tap("MailButton"), "m_message1"), "Invitation");
				using var again = new HostSession(s.saveDir, link);
				again.CloseStartupPopups();
				Assert.Single(JobsShop.labels(again.Tap("MailButton"), "m_message1"), "Invitation");
			}
			// The inviter's phone opened from her own link: the server refuses it (107010), which a one-button error dialog tells.
			using (var s = new HostSession(inviter, link))
			{
				Assert.Contains("_message: ERROR_NETWORK_ANNOUCEMENT_MESSAGE", s.screen);
				Assert.DoesNotContain("[_noButton]", s.screen);
				s.Tap("_confirmationButton");
				s.CloseStartupPopups();
				Assert.Contains("Invitation", JobsShop.labels(s.Tap("MailButton"), "m_message1"));
			}
		}

		/// <summary>The day's login bonus greets the first Home of the day (a week's page, today's talk and prize) and
		/// its prize is in the mailbox; a second start the same day has none. The 8th login day (the last was yesterday,
		/// as the test sets up the server's accounts) greets as the first of the next week.</summary>
		[Fact]
		public void LoginBonusGreetsTheDaysFirstHomeAndSendsItsPrize()
		{
			string data = Path.Combine(Path.GetTempPath(), "telrorex-test-server-" + Guid.NewGuid().ToString("N"));
			Process server = ServerFixture.Start(data, out string url);
			string device;
			using (HostSession s = Home("Ann", out string greeting, url))
			{
				Assert.Equal(new[] { "1 Day", "2 Day", "3 Day", "4 Day", "5 Day", "6 Day", "7 Day" }, JobsShop.labels(greeting, "m_labelDay"));
				Assert.Equal("Login bonus, day 1", JobsShop.label(greeting, "m_labelTalk"));
				Assert.Equal("300", JobsShop.label(greeting, "m_labelPrizeNum"));
				Assert.Contains("Login bonus, day 1", JobsShop.labels(s.Tap("MailButton"), "m_message1"));
				device = s.saveDir;
			}
			using (var again = new HostSession(device, null, url))
			{
				Assert.Contains("scene: home", again.screen);
				Assert.DoesNotContain("m_labelTalk", again.screen);
			}
			server.Kill();
			server.WaitForExit();
			string file = Path.Combine(data, "accounts.json");
			JsonNode saved = JsonNode.Parse(File.ReadAllText(file));
			saved["accounts"][0]["login_day"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
			saved["accounts"][0]["login_days"] = 7;
			File.WriteAllText(file, saved.ToJsonString());
			server = ServerFixture.Start(data, out url);
			using (var eighth = new HostSession(device, null, url))
			{
				Assert.Equal("Login bonus, day 1", JobsShop.label(eighth.screen, "m_labelTalk"));
				Assert.Equal("300", JobsShop.label(eighth.screen, "m_labelPrizeNum"));
				Assert.DoesNotContain("[return_btn]", eighth.Tap("return_btn"));
			}
			server.Kill();
		}
	}
}
