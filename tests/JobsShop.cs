using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Framework;
using Telrorex;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The money jobs, through the program as started (HostSession) against the server stand-in, each on a new player
	/// onboarded through the game: the gacha and its daily gold gacha, the shops, purchase info, the
	/// point shop, hearts and the mailbox with its codes.
	/// </summary>
	public class JobsShop
	{
		/// <summary>A new device onboarded through the game under the name, at a quiet Home.</summary>
		internal static HostSession Home(string in_name, string in_saveDir = null)
		{
			return JobsStart.Home(in_name, in_saveDir);
		}

		/// <summary>The texts of the lines "name: text" on the screen, in order.</summary>
		internal static string[] labels(string in_screen, string in_name)
		{
			return in_screen.Split('\n').Where(l => l.StartsWith(in_name + ": ")).Select(l => l.Substring(in_name.Length + 2)).ToArray();
		}

		/// <summary>The first "name: text" on the screen (the status bar's money comes before any dialog's).</summary>
		internal static string label(string in_screen, string in_name)
		{
			string[] all = labels(in_screen, in_name);
			Assert.True(all.Length > 0, in_name + " is not on the screen:\n" + in_screen);
			return all[0];
		}

		internal static int number(string in_screen, string in_name)
		{
			return int.Parse(label(in_screen, in_name).Replace(",", ""));
		}

		static int seconds(string in_time)
		{
			string[] mmss = in_time.Split(':');
			return int.Parse(mmss[0]) * 60 + int.Parse(mmss[1]);
		}

		/// <summary>The player's hearts as the status bar tells them: five and the "+N" over it, else the time to the next.</summary>
		static bool fullHearts(string in_screen, out int out_over)
		{
			string text = label(in_screen, "m_recoveryTimeLabel");
			out_over = text.StartsWith("+") ? int.Parse(text.Substring(1)) : 0;
			return text.StartsWith("+");
		}

		/// <summary>Home's gacha button: the selector, its first-visit lesson read through.</summary>
		static void OpenGacha(HostSession s)
		{
			s.Tap("m_gachaButton");
			while (s.screen.Contains("TUTORIAL_HOME_GACHA_"))
			{
				s.Tap("_confirmationButton");
			}
		}

		/// <summary>The selector's tabs show their own gachas and lineups; a draw of the cast gacha is confirmed at its price, revealed
		/// by a swipe and drawn again from the result; the coins of both are gone when the player is back. Ten drawn at once are
		/// revealed one by one, then listed together.</summary>
		[Fact]
		public void GachaDrawIsPaidAndRevealed()
		{
			using HostSession s = Home("Gil");
			int coins = number(s.screen, "m_coinLabel");
			OpenGacha(s);
			string[] normal = labels(s.screen, "_baloon_label");
			Assert.Equal(new[] { "A cast joins with each draw.", "Rare casts come more often.", "One free draw a day." }, normal);
			Assert.Equal(new[] { "Furniture for your room." }, labels(s.Tap("Room_m_button"), "_baloon_label"));
			// The lineups: the room gacha's five-star prize, its others from four stars down in a window of their own
			// with their rates; the cast gacha's casts. Back closes each window.
			Assert.Equal(new[] { "ピアノ" }, labels(s.Tap("ShowListButton"), "_name"));
			string others = s.Tap("OtherItemsButton");
			Assert.Equal(new[] { "----★★★★----", "----★★★----", "----★★----", "----★----" }, labels(others, "_itemHeader"));
			Assert.Equal(new[] { "じゅうたん", "本棚", "壁紙", "ソファ", "壁かけ時計" }, labels(others, "_itemName"));
			Assert.Equal(new[] { "9.52%", "19.05%", "14.29%", "23.81%", "28.57%" }, labels(others, "_itemProbability"));
			Assert.DoesNotContain("_itemName", s.Do("back"));
			Assert.DoesNotContain("_name: ", s.Do("back"));
			Assert.Equal(normal, labels(s.Tap("Normal_m_button"), "_baloon_label"));
			Assert.Equal(12, labels(s.Tap("ShowListButton"), "_name").Length);
			s.Do("back");

			string confirm = s.Tap("_money_buttons_BtnFirst");
			Assert.Equal("1,000", label(confirm, "_label_money"));
			Assert.Equal("GACHA_SELECT_NORMAL_CONFIRMATION", label(confirm, "_message"));
			Assert.Contains("[_tapButton]", s.Tap("_yesButton"));
			Assert.Contains("scene: gacha", s.screen);
			string revealed = s.Do("swipe right");
			Assert.StartsWith("キャスト", label(revealed, "_character_name"));

			// Drawn again from the result, at the same price.
			Assert.Equal("1,000", label(s.Tap("_RetryButtonChara"), "_label_money"));
			Assert.Contains("[_tapButton]", s.Tap("_yesButton"));
			Assert.StartsWith("キャスト", label(s.Do("swipe right"), "_character_name"));
			string back = s.Tap("_BackButtonChara");
			Assert.Contains("scene: home", back);
			Assert.Equal(coins - 2000, number(back, "m_coinLabel"));

			// Ten casts for coins bought with the code's diamonds: each revealed in turn, then all ten listed; OK ends the draw.
			s.Tap("return_btn");
			JobsStart.MeetTheCodesCast(s);
			s.Tap("ShopCoinButton");
			s.Tap("m_buttonObj#2");
			s.Tap("_yesButton");
			s.Tap("_confirmationButton");
			coins = number(s.Tap("return_btn"), "m_coinLabel");
			s.Tap("m_gachaButton");
			s.Tap("_money_buttons_BtnSecond");
			s.Tap("_yesButton");
			var drawn = new List<string> { label(s.Do("swipe right"), "_character_name") };
			for (int i = 1; i < 10; i++)
			{
				drawn.Add(label(s.Tap("_OKButtonChara"), "_character_name"));
			}
			Assert.Equal(drawn, labels(s.Tap("_OKButtonChara"), "_name"));
			back = s.Tap("m_okButton");
			Assert.Contains("scene: home", back);
			Assert.DoesNotContain("[m_okButton]", back);
			Assert.Equal(coins - 9000, number(back, "m_coinLabel"));
		}

		/// <summary>The gold gacha's free draw of the day, then its reset for diamonds, which gives the draw back.</summary>
		[Fact]
		public void GoldGachaIsDrawnFreeThenResetForDiamonds()
		{
			using HostSession s = Home("Hana");
			int cp = number(s.screen, "m_cpLabel");
			OpenGacha(s);
			Assert.Equal("1/1", label(s.screen, "_gold_gacha_count_down"));
			Assert.DoesNotContain("[_gold_gacha_reset_button]", s.screen);
			Assert.Equal("GACHA_SELECT_GOLD_CONFIRMATION", label(s.Tap("_money_buttons_BtnFirst#3"), "_message"));
			s.Tap("_yesButton");
			Assert.NotEmpty(label(s.Do("swipe right"), "_item_name"));
			string used = s.Tap("_BackButtonItem");
			Assert.Equal("0/1", label(used, "_gold_gacha_count_down"));
			// The free draw takes no diamonds (its prize may be one).
			Assert.InRange(number(used, "m_cpLabel") - cp, 0, 1);
			cp = number(used, "m_cpLabel");

			string reset = s.Tap("_gold_gacha_reset_button");
			Assert.Equal("3", label(reset, "m_prize_num"));
			string done = s.Tap("m_button_yes");
			Assert.Equal("GACHA_SELECT_RESET_SUCCESS", label(done, "_message"));
			Assert.Equal("1/1", label(done, "_gold_gacha_count_down"));
			Assert.Equal(cp - 3, number(done, "m_cpLabel"));
		}

		/// <summary>Coins and hearts are bought with diamonds (GameShopBuy); short of diamonds the shop says so and leads to
		/// the diamond shop.</summary>
		[Fact]
		public void ShopSellsCoinsAndHeartsForDiamonds()
		{
			using HostSession s = Home("Ivo");
			int cp = number(s.screen, "m_cpLabel");
			int coins = number(s.screen, "m_coinLabel");
			fullHearts(s.screen, out int hearts);

			string shop = s.Tap("ShopCoinButton");
			Assert.Equal(new[] { "5000", "24000" }, labels(shop, "m_labelProduct"));
			// Back on the confirmation buys nothing.
			Assert.Equal("SHOP_DIALOG_CONFIRM", label(s.Tap("m_buttonObj"), "_message"));
			Assert.DoesNotContain("_message", s.Do("back"));
			Assert.Equal(coins, number(s.screen, "m_coinLabel"));
			Assert.Equal("SHOP_DIALOG_CONFIRM", label(s.Tap("m_buttonObj"), "_message"));
			string bought = s.Tap("_yesButton");
			Assert.Equal("SHOP_DIALOG_PURCHASED", label(bought, "_message"));
			Assert.Equal(coins + 5000, number(bought, "m_coinLabel"));
			Assert.Equal(cp - 5, number(bought, "m_cpLabel"));
			s.Tap("_confirmationButton");
			// Back closes the shop, as its return button does, and asks nothing.
			Assert.DoesNotContain("m_labelProduct", s.Do("back"));
			Assert.DoesNotContain("_message", s.screen);

			// The heart shop's diamond packs for money carry the store's price and currency, as the diamond shop's.
			string heartShop = s.Tap("m_buyHeartButton");
			Assert.Equal(new[] { "120", "600", "1,200" }, labels(heartShop, "m_labelCost").TakeLast(3));
			Assert.Equal(new[] { "JPY", "JPY", "JPY" }, labels(heartShop, "m_moneyIconObj"));
			s.Tap("m_buttonObj");
			bought = s.Tap("_yesButton");
			Assert.Equal("SHOP_DIALOG_PURCHASED", label(bought, "_message"));
			Assert.Equal(cp - 10, number(bought, "m_cpLabel"));
			Assert.True(fullHearts(bought, out int now));
			Assert.Equal(hearts + 5, now);
			s.Tap("_confirmationButton");
			Assert.DoesNotContain("m_labelProduct", s.Do("back"));

			// The 24,000 coins cost more diamonds than are left.
			s.Tap("ShopCoinButton");
			string lacking = s.Tap("m_buttonObj#2");
			Assert.Equal("DIALOG_LACKING_DIA_MESSAGE", label(lacking, "_message"));
			Assert.Equal(cp - 10, number(lacking, "m_cpLabel"));
			Assert.Equal(new[] { "10", "55", "120" }, labels(s.Tap("_yesButton"), "m_labelProduct").TakeLast(3));
		}

		/// <summary>A diamond pack for money: the legal notice (the server's) is at hand; the age is asked first (the server's notice, the birth month), then the
		/// purchase is confirmed and the store, which nobody pays, ends it unpaid: no diamonds, and the next pack goes
		/// straight to its confirmation.</summary>
		[Fact]
		public void RealMoneyPurchaseAsksTheAgeFirstAndEndsUnpaid()
		{
			using HostSession s = Home("Jan");
			int cp = number(s.screen, "m_cpLabel");
			string shop = s.Tap("ShopMoneyButton");
			Assert.Equal(new[] { "10", "55", "120" }, labels(shop, "m_labelProduct"));
			// The packs' prices are the store's.
			Assert.Equal(new[] { "120", "600", "1,200" }, labels(shop, "m_labelCost"));
			Assert.Contains("label: Seller: none (stand-in server).", s.Tap("m_legalBtn"));
			s.Tap("return_btn#2");

			string age = s.Tap("m_buttonObj");
			Assert.Equal("SHOP_AGE_CONFIRMATION", label(age, "_title"));
			Assert.StartsWith("Enter your birth month before your first purchase.", label(age, "_message"));
			string drums = s.Tap("_yesButton");
			Assert.Equal(117, labels(drums, "m_label").Count(l => l == "DIALOG_AGE_CONFIRM_YEAR"));
			Assert.Equal(12, labels(drums, "m_label").Count(l => l == "DIALOG_AGE_CONFIRM_MONTH"));
			Assert.Equal("SHOP_AGE_COMPLETE_MESSAGE", label(s.Tap("_yesButton"), "_message"));
			string confirm = s.Tap("_confirmationButton");
			Assert.Equal("SHOP_DIALOG_CONFIRM", label(confirm, "_message"));
			Assert.Equal("10", label(confirm, "m_prize_num"));

			// The store answers unpaid; the game then asks (once) whether to sign in, which the player declines twice.
			string unpaid = s.Tap("_yesButton");
			Assert.DoesNotContain("SHOP_DIALOG_PURCHASED", unpaid);
			Assert.Equal(cp, number(unpaid, "m_cpLabel"));
			s.Tap("_noButton");
			string after = s.Tap("_yesButton");
			Assert.DoesNotContain("[_yesButton]", after);
			Assert.Equal(cp, number(after, "m_cpLabel"));

			Assert.Equal("SHOP_DIALOG_CONFIRM", label(s.Tap("m_buttonObj#3"), "_message"));
			Assert.Equal("120", label(s.screen, "m_prize_num"));
			Assert.Equal(cp, number(s.Tap("_yesButton"), "m_cpLabel"));
			Assert.DoesNotContain("SHOP_DIALOG_PURCHASED", s.screen);
		}

		/// <summary>Purchase info shows the bought and free diamonds and coins and the hearts, as the status bar counts them.</summary>
		[Fact]
		public void PurchaseInfoShowsTheBalances()
		{
			using HostSession s = Home("Kai");
			s.Tap("m_menuButton");
			string info = s.Tap("HomeMenuTopCell(Clone)#9");
			Assert.Equal("0", label(info, "_cpBuyLabel"));
			Assert.Equal(label(info, "m_cpLabel"), label(info, "_cpFreeLabel"));
			Assert.Equal("0", label(info, "_coinBuyLabel"));
			Assert.Equal(label(info, "m_coinLabel"), label(info, "_coinFreeLabel"));
			fullHearts(info, out int over);
			Assert.Equal((5 + over).ToString(), label(info, "_staminaLabel"));
		}

		/// <summary>The code's points (received in the mailbox) buy an item in the point shop, which sends it to the mailbox;
		/// an item dearer than the points left is only told of.</summary>
		[Fact]
		public void PointShopExchangesPointsForAnItem()
		{
			using HostSession s = Home("Lea");
			Assert.Equal("0", label(s.Tap("PointShopButton"), "m_pointsLabel"));
			s.Tap("return_btn");
			JobsStart.MeetTheCodesCast(s);  // the early registration code, its points among its presents

			string shop = s.Tap("PointShopButton");
			Assert.Equal(new[] { "50", "30", "50" }, labels(shop, "m_pointsLabel"));
			Assert.Equal(new[] { "Score up ticket", "Three hearts" }, labels(shop, "m_itemNameLabel"));
			string ask = s.Tap("HomeShopPointsCell(Clone)#2");
			Assert.Equal("SHOP_DIALOG_POINTS_USE_MSG", label(ask, "_message"));
			Assert.Equal("50", label(ask, "m_pricePointsLabel"));
			string used = s.Tap("m_yesObj");
			Assert.Equal("SHOP_DIALOG_POINTS_USED_MSG", label(used, "_message"));
			Assert.Equal("0", label(used, "m_pointsLabel"));
			s.Tap("_confirmationButton");

			string lack = s.Tap("HomeShopPointsCell(Clone)");
			Assert.Equal("SHOP_DIALOG_POINTS_LACK_MSG", label(lack, "_message"));
			Assert.DoesNotContain("[m_yesObj]", lack);
			s.Tap("m_returnObj");
			s.Tap("return_btn");
			Assert.Equal(new[] { "Three hearts" }, labels(s.Tap("MailButton"), "m_message1"));
		}

		/// <summary>Hearts spent (a round begun and left costs one): below five the status bar counts down to the next heart,
		/// and asks the server again when the count runs out or the developer's "Cheat Stamina" ends it; with none left the next play opens the no-hearts window,
		/// from which a friend (another player) is asked for hearts, and is then not listed again. The friend finds the
		/// request in her mailbox; receiving it sends the asker a heart, which is in his.</summary>
		[Fact]
		public void HeartsRunOutTheTimerRefreshesAndFriendsAreAsked()
		{
			string mia;
			using (HostSession m = Home("Mia"))
			{
				mia = m.saveDir;
			}
			using HostSession s = Home("Noa");
			bool refreshed = false;
			for (int i = 0; i < 30 && s.Tap("m_playButton").Contains("[StartButton]"); i++)
			{
				while (s.screen.Contains("TUTORIAL_HOME_ITEMCHOICE_"))
				{
					s.Tap("_confirmationButton");
				}
				s.Tap("StartButton");
				s.Tap("PauseButton");
				s.Tap("m_quitButton");
				s.CloseStartupPopups();
				string time = label(s.screen, "m_recoveryTimeLabel");
				if (!refreshed && !time.StartsWith("+") && time != "00:00")
				{
					// The time to the next heart runs down on the game's clock (the server counts it in real time); each
					// time it runs out the game asks the server again. Over eight minutes later it still counts down from
					// the server's time (without asking, it would have gone below zero).
					Assert.Matches("^0[0-7]:[0-5][0-9]$", time);
					Assert.Matches("^0[0-7]:[0-5][0-9]$", label(s.Do("frames 15000"), "m_recoveryTimeLabel"));
					refreshed = true;

					// The developer's tools (the host's `debug`): the frame counter shows the frame time, and "Cheat Stamina"
					// ends the wait, so the status bar asks the server at once, which has counted only real seconds.
					int before = seconds(label(s.Do("frames 3600"), "m_recoveryTimeLabel"));
					Assert.Contains("gui: 33.3 ms (30 fps)", s.Do("debug"));
					s.Tap("return_btn");
					Assert.True(seconds(label(s.Tap("Cheat Stamina"), "m_recoveryTimeLabel")) > before + 60, s.screen);
				}
			}
			Assert.True(refreshed);
			Assert.Contains("INFO_NO_HEART", s.screen);
			Assert.Matches("^[0-9]{2}:[0-9]{2}$", label(s.screen, "_remainTimeLabel"));

			string[] names = labels(s.Tap("RequestButton"), "_name");
			Assert.Contains("Mia", names);
			Assert.DoesNotContain("Noa", names);
			s.Tap("HomeRequestStaminaCell(Clone)#" + (Array.IndexOf(names, "Mia") + 1));
			Assert.Equal("STAMINA_REQUEST_CONFIRM", label(s.Tap("_requestBtn"), "_message"));
			Assert.Equal("STAMINA_REQUEST_COMPLETE", label(s.Tap("_yesButton"), "_message"));
			Assert.DoesNotContain("Mia", labels(s.Tap("_confirmationButton"), "_name"));

			using (var m = new HostSession(mia))
			{
				m.CloseStartupPopups();
				string[] mails = labels(m.Tap("MailButton"), "m_message1");
				Assert.Equal("Noa asks for a heart", mails.Last());
				Assert.Equal("MAIL_RECEIVE_BTN_ONEDARI", labels(m.screen, "m_buttonLabel").Last());
				Assert.Equal(mails.SkipLast(1), labels(m.Tap("m_button#" + mails.Length), "m_message1"));
			}
			s.CloseStartupPopups();
			Assert.Contains("A heart from Mia", labels(s.Tap("MailButton"), "m_message1"));
		}

		/// <summary>The mailbox: one present received, a code unknown (107001), a good code (its presents listed), the same
		/// code again (107030), then all received at once, the cast among them met as a draw is; Home's badge counts the mails.
		/// The mailbox is opened over the gacha selector, which lists its gachas again after the cast is met.</summary>
		[Fact]
		public void MailboxReceivesPresentsAndRedeemsCodes()
		{
			using HostSession s = Home("Ode");
			int cp = number(s.screen, "m_cpLabel");
			int coins = number(s.screen, "m_coinLabel");
			OpenGacha(s);
			string[] gachas = labels(s.screen, "_baloon_label");
			string box = s.Tap("MailButton");
			string[] mails = labels(box, "m_message1");
			Assert.Equal(new[] { "Welcome: coins", "Welcome: diamonds" }, mails.Take(2));
			// No present here has a time bonus.
			Assert.Empty(labels(box, "m_bonusWordLabel"));
			Assert.Equal(mails.Length.ToString(), label(box, "m_label"));  // Home's mail badge
			string one = s.Tap("m_button");
			Assert.Equal(mails.Skip(1), labels(one, "m_message1"));
			Assert.Equal(coins + 1000, number(one, "m_coinLabel"));

			s.Do("type m_inputField NO-SUCH-CODE");
			Assert.Equal("DIALOG_GIFT_NOT_REDDEM_MSG", label(s.Tap("RedeemButton"), "_message"));
			s.Tap("_confirmationButton");
			s.Do("type m_inputField standin2016");
			Assert.Equal("DIALOG_GIFT_RECEIVED_MSG", label(s.Tap("RedeemButton"), "_message"));
			string more = s.Tap("_confirmationButton");
			Assert.Equal(new[] { "Early registration", "Early registration: points for the point shop", "Early registration: a cast" },
				labels(more, "m_message1").TakeLast(3));
			Assert.Equal("DIALOG_GIFT_NOT_REDDEM_OVER_MSG", label(s.Tap("RedeemButton"), "_message"));
			s.Tap("_confirmationButton");

			Assert.Contains("scene: gacha", s.Tap("m_allGetButton"));
			Assert.Equal("キャスト16", label(s.Do("swipe right"), "_character_name"));
			string all = s.Tap("_OKButtonChara");
			Assert.Contains("scene: home", all);
			Assert.Contains("[RedeemButton]", all);
			Assert.Equal(gachas, labels(all, "_baloon_label"));
			Assert.Empty(labels(all, "m_message1"));
			Assert.Empty(labels(all, "m_label"));
			Assert.Equal(cp + 5 + 10, number(all, "m_cpLabel"));
		}
	}

	/// <summary>
	/// Real-money purchases through the game's own shop (HomeShopMoney, InAppPurchaseControlTelrorex) against the server
	/// stand-in, in this process, where the test's own call may let the billing stand-in take one payment. The player is
	/// onboarded by the program as started (HostSession); the same device then starts in this process as the host
	/// starts it (the host's boot objects, scenes and prefab data), and is driven as the host drives it.
	/// </summary>
	public class ShopPurchaseTests : World
	{
		static readonly Assembly s_host = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "host", "TelrorexHost.dll"));
		static readonly Type s_program = s_host.GetType("Host.Program");
		static readonly Type s_scenes = s_host.GetType("Host.Scenes");

		static object host(Type in_type, string in_method, params object[] in_args)
		{
			return in_type.GetMethod(in_method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, in_args);
		}

		static string screen { get { return (string)host(s_program, "screen"); } }

		/// <summary>Taps the object as the host's tap command does, and runs frames until the game is idle.</summary>
		static string tap(string in_name)
		{
			GameObject go = (GameObject)host(s_program, "tappable", in_name);
			Assert.True(go != null, "nothing to tap by the name " + in_name + ":\n" + screen);
			EngineHost.Tap(go);
			host(s_program, "settle");
			return screen;
		}

		/// <summary>A new player onboarded by the program, then this device started here, at Home.</summary>
		string home(string in_name)
		{
			using (JobsShop.Home(in_name, saveDir))
			{
			}
			EngineHost.Reset(saveDir);
			NetworkContext.baseURL = ServerFixture.Url;
			host(s_scenes, "Register");
			host(s_scenes, "Boot");
			host(s_program, "settle");
			while (screen.Contains("[return_btn]"))
			{
				tap("return_btn");
			}
			Assert.Contains("scene: home", screen);
			return screen;
		}

		/// <summary>From Home to the diamond pack's purchase confirmation, the birth month asked first; in_year is where the
		/// player stops the year drum (the drum's own centring), 0 leaving it where it starts.</summary>
		static string to_confirmation(int in_year)
		{
			tap("ShopMoneyButton");
			Assert.Equal("SHOP_AGE_CONFIRMATION", JobsShop.label(tap("m_buttonObj"), "_title"));
			tap("_yesButton");
			if (in_year > 0)
			{
				AgeDrumContent year = UnityEngine.Object.FindObjectsOfType<AgeDrumContent>().Single(d => d.value == in_year && d.transform.parent.GetComponent<UICenterOnChild>() != null && d.transform.parent.childCount > 12);
				year.transform.parent.GetComponent<UICenterOnChild>().CenterOn(year.transform);
			}
			Assert.Equal("SHOP_AGE_COMPLETE_MESSAGE", JobsShop.label(tap("_yesButton"), "_message"));
			string confirm = tap("_confirmationButton");
			Assert.Equal("SHOP_DIALOG_CONFIRM", JobsShop.label(confirm, "_message"));
			return confirm;
		}

		/// <summary>What a fresh process has of what the game keeps in statics across worlds: no asset catalogue read, no
		/// server or asset address.</summary>
		public override void Dispose()
		{
			base.Dispose();
			ABD.SetData(null);
			ABD.serverDataDirectory = string.Empty;
			NetworkContext.baseURL = null;
			NetworkContext.assetURL = null;
		}

		static Telrorex.Network.InAppPurchaseControlTelrorex control
		{
			get { return (Telrorex.Network.InAppPurchaseControlTelrorex)SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance; }
		}

		/// <summary>A purchase that the store takes (the test's own allowance) is completed by the server with the store's
		/// receipt and credited: the diamonds are the player's, bought ones, and the shop says so.</summary>
		[Fact]
		public void PaidPurchaseIsCompletedByTheServerAndCredited()
		{
			home("Pia");
			int cp = TelrorexComm.userData.cp;
			int bought = TelrorexComm.userData.cp_buy;
			to_confirmation(0);
			OnePF.OpenIAB.TestAllowNextPurchase("standin.diamond.10");
			string done = tap("_yesButton");
			Assert.Equal("SHOP_DIALOG_PURCHASED", JobsShop.label(done, "_message"));
			Assert.Equal(cp + 10, TelrorexComm.userData.cp);
			Assert.Equal(bought + 10, TelrorexComm.userData.cp_buy);
			Assert.Equal((cp + 10).ToString(), JobsShop.label(done, "m_cpLabel"));
			Assert.False(control.IsWaitingForPurchase());
			Assert.Equal(0, control.GetLeftTransactionNum());
			Assert.Empty(errors);
		}

		/// <summary>A player born in 2016 is a minor: the server asks for a parent's consent, the shop gives none, and the
		/// purchase is refused before the store (no transaction), so nothing is credited.</summary>
		[Fact]
		public void MinorWithoutParentalConsentIsRefused()
		{
			home("Quin");
			int cp = TelrorexComm.userData.cp;
			to_confirmation(2016);
			var failures = new List<(InAppPurchase.TransactionInfo? info, Exception error)>();
			control.PurchaseErrorDelegate += (info, code, error) => { failures.Add((info, error)); return false; };
			string after = tap("_yesButton");
			Assert.DoesNotContain("SHOP_DIALOG_PURCHASED", after);
			var refused = Assert.Single(failures);
			Assert.Null(refused.info);
			Assert.NotEqual(InAppPurchaseException.InAppPurchaseExceptionCause.ABORTED, ((InAppPurchaseException)refused.error).Cause);
			Assert.Equal(cp, TelrorexComm.userData.cp);
			Assert.Equal(0, control.GetLeftTransactionNum());
			Assert.Empty(errors);
		}

		/// <summary>With no birth month registered the shop asks for it before anything is bought; declined, no purchase
		/// begins and the next pack asks again.</summary>
		[Fact]
		public void UnregisteredAgeIsAskedBeforeAPurchase()
		{
			home("Rei");
			tap("ShopMoneyButton");
			Assert.Equal("SHOP_AGE_CONFIRMATION", JobsShop.label(tap("m_buttonObj"), "_title"));
			Assert.False(control.IsWaitingForPurchase());
			string declined = tap("_noButton");
			Assert.DoesNotContain("SHOP_DIALOG_CONFIRM", declined);
			Assert.DoesNotContain("[_yesButton]", declined);
			Assert.False(control.IsWaitingForPurchase());
			Assert.Equal("SHOP_AGE_CONFIRMATION", JobsShop.label(tap("m_buttonObj#2"), "_title"));
			Assert.Empty(errors);
		}
	}
}
