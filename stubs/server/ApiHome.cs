// APIs of the home screen, the casts and the tutorial.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		// Tutorial flags (GameDef.eTUTORIAL_FLAG_TYPE).
		private const int TUTORIAL_PUZZLE_FIRST = 1;
		private const int TUTORIAL_PUZZLE_LAST = 7;
		private const int TUTORIAL_PUZZLE_HIGH_SCORE = 8;
		private const int TUTORIAL_LEVEL_CAP = 25;
		private const int TUTORIAL_ROOM_EDIT = 34;

		private void HomeApis()
		{
			Api("GameHome", true, c =>
			{
				Account a = c.account;
				List<object> loginBonus = new List<object>();
				string today = DateTimeOffset.FromUnixTimeMilliseconds(c.now).LocalDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				if (a.login_day != today && rules.login_bonus.Count > 0)
				{
					a.login_day = today;
					a.login_days++;
					loginBonus.Add(LoginBonus(a, c.now));
				}
				c["user_data"] = UserData(a);
				c["stamina"] = Stamina(c);
				c["weekly_ranking"] = RankingTable(a, false);
				c["rival_ranking"] = RankingTable(a, true);
				c["friend_ranking_event"] = D("is_enable", 0, "next_clear_point", 0, "point", 0, "clear_level_list", L());
				c["weekly_ranking_reset"] = D("reset", 0, "ranking", 0, "score", 0, "reward_type", 0, "reward_sub", 0, "reward_num", 0,
					"bonus_high_score", 0, "bonus_type", 0, "bonus_sub", 0, "bonus_num", 0);
				c["characters"] = Characters(a);
				c["pick_up_order"] = D("index", 0, "message", "", "clear_flg", 0, "order_character_data",
					D("order_character_id", 0, "order_character_info", "", "face", 0, "body", 0, "hair", 0, "cloth", 0));
				c["skill_up_ticket_num"] = a.skill_up_ticket;
				c["present_num"] = LivePresents(c).Count;
				c["poster_mission_new_num"] = 0;
				c["invitation_num"] = 0;
				c["sale_flg_coin"] = 0;
				c["sale_flg_cp"] = 0;
				c["sale_flg_heart"] = 0;
				c["is_party_hiroba_end"] = 0;
				c["sale_flg_daily_mission"] = 0;
				c["home_information"] = D("disp_uid", 0, "disp_uid_info_list", 0);
				c["login_bonus_list"] = loginBonus;
				c["login_bonus_sp_list"] = L();
				c["event_base"] = EventBase(c);
				c["enable_character_id_list"] = EnableCharacterIds();
				List<object> banners = new List<object>();
				rules.home_banners.ForEach(b => banners.Add(D("path", b.path, "type", b.type, "action", b.action, "param", b.param.Length > 0 ? Url(c, b.param) : "")));
				c["banner_list"] = banners;
				c["party_friend_request_num"] = 0;
				c["new_friend_num"] = 0;
				c["party_hiroba_update_num"] = 0;
				// This server holds no beginner missions: they count as done.
				c["beginner_mission_list"] = L();
				c["is_beginner_mission_comp"] = 1;
				c["is_first_mission_clear_all"] = Array.IndexOf(a.first_missions, 0) < 0 ? 1 : 0;
				c["first_mission_clear_flg_list"] = a.first_missions;
				c["gacha_badge"] = 0;
				c["cast_ranking"] = D("term_str", "", "ranking_character_id_list", L(), "status", 0, "banner_data", Banner(), "now_ranking_list", L());
				c["point_shop_new_item_flg"] = 0;
				c["is_new_room_item"] = 0;
				c["not_open_play_id"] = 0;
				c["opened_medal_list"] = L();
				c["need_cp_open_box"] = 0;
				c["is_invite_campaign_active"] = 0;
				c["hourly_reward"] = D("is_get_bonus", 0, "bonus_msg", "");
			});
			Api("GameHomeBadge", true, c =>
			{
				c["user_data"] = UserData(c.account);
				c["present_num"] = LivePresents(c).Count;
				c["weekly_ranking"] = RankingTable(c.account, false);
				c["rival_ranking"] = RankingTable(c.account, true);
				c["is_party_hiroba_end"] = 0;
				c["invitation_num"] = 0;
				c["party_friend_request_num"] = 0;
				c["party_hiroba_update_num"] = 0;
				c["new_friend_num"] = 0;
			});
			Api("GameStamina", true, c => c["stamina"] = Stamina(c));

			Api("GameSetUseCharacter", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("character_id");
				if (a.Character(id) == null)
				{
					// The main cast chosen in the purchase tutorial joins the player.
					if (a.tutorial_character_id != 0 || Array.IndexOf(rules.main_cast_candidates, id) < 0)
					{
						throw new ApiError(ResCode.NOT_FOUND, "That cast is not yours.");
					}
					GiveCharacter(a, id);
					a.tutorial_character_id = id;
				}
				a.use_character_id = id;
				c["user_data"] = UserData(a);
			});
			Api("GameSeenCharacter", true, c =>
			{
				Owned(c.account, c.p.Int("character_id")).new_flg = 0;
				c["characters"] = Characters(c.account);
			});
			Api("GameUnlockCharaLevelCap", true, c =>
			{
				Account a = c.account;
				OwnedCharacter oc = Owned(a, c.p.Int("character_id"));
				LevelCap cap = rules.level_caps.Find(l => l.max_level == oc.max_level);
				if (cap == null || CharacterLevel(oc).lv < oc.max_level)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "The level cap cannot be raised now.");
				}
				// The level cap lesson raises it once for free.
				bool lesson = c.p.Int("is_tutorial") == 1 && !HasFlag(a, TUTORIAL_LEVEL_CAP);
				SpendCoin(a, lesson ? 0 : cap.need_coin);
				if (lesson)
				{
					a.tutorial_flag |= 1L << TUTORIAL_LEVEL_CAP;
				}
				oc.max_level = cap.next_max_level;
				c["user_data"] = UserData(a);
				c["characters"] = Characters(a);
				c["enable_character_id_list"] = EnableCharacterIds();
			});
			Api("GameSkillUpCharacter", true, c =>
			{
				Account a = c.account;
				OwnedCharacter oc = Owned(a, c.p.Int("character_id"));
				Level old = SkillLevel(oc);
				if (old.lv >= old.max)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "The skill is at its highest level.");
				}
				if (a.skill_up_ticket <= 0)
				{
					throw new ApiError(ResCode.NOT_ENOUGH_TICKET, "No skill up ticket.");
				}
				a.skill_up_ticket--;
				oc.skill_exp = m_data.skillExp.Find(r => r.lv == old.lv + 1).acc_exp;
				c["skill"] = Skill(SkillLevel(oc));
				c["skill_old"] = Skill(old);
				c["skill_up_ticket_num"] = a.skill_up_ticket;
			});
			Api("GameFairytailStory", true, c =>
			{
				int id = c.p.Int("fairytale_id");
				CharacterBase cb = m_data.characters.Find(x => x.fairytale_id == id);
				if (cb == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such story.");
				}
				c["story"] = rules.story.Replace("[id]", id.ToString());
			});

			Api("GameSelectTutorialCharacter", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("character_id");
				if (Array.IndexOf(rules.tutorial_characters, id) < 0)
				{
					throw new ApiError(ResCode.NOT_FOUND, "That cast cannot be chosen.");
				}
				if (a.tutorial_chara_id != 0 && a.tutorial_chara_id != id)
				{
					throw new ApiError(ResCode.ALREADY_DONE, "The first cast is chosen already.");
				}
				if (a.tutorial_chara_id == 0)
				{
					a.tutorial_chara_id = id;
					GiveCharacter(a, id);
					a.use_character_id = id;
				}
				c["user_data"] = UserData(a);
			});
			// The draw that shows the first cast joining.
			Api("GameTutorialGachaExec", true, c =>
			{
				Account a = c.account;
				OwnedCharacter oc = a.Character(a.tutorial_chara_id);
				if (oc == null)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "No first cast is chosen.");
				}
				CharacterBase cb = m_data.Character(oc.character_id);
				Level skill = SkillLevel(oc);
				Gacha tutorial = new Gacha { gacha_group_id = 1, name = "", gacha_type = GACHA_TYPE_NORMAL, info = "" };
				foreach (int id in rules.tutorial_characters)
				{
					tutorial.lineup.Add(new GachaItem { prize_type = PRIZE_CHARACTER, prize_id = id, prize_num = 1, rarity = Rarity(id), weight = 1 });
				}
				c["result"] = L(D("prize_type", PRIZE_CHARACTER, "prize_id", oc.character_id, "prize_num", 1, "character_id", oc.character_id, "new_flg", 1,
					"skill_lv", skill.lv, "skill_exp", oc.skill_exp, "old_skill_lv", skill.lv, "old_skill_exp", oc.skill_exp, "skill", Skill(skill), "skill_old", Skill(skill),
					"skill_exp_base_list", L(), "exp_percent", Percent(skill), "old_exp_percent", Percent(skill), "rarity", Rarity(oc.character_id),
					"prize", PrizeData(PRIZE_CHARACTER, oc.character_id, 1), "prize_name", Localized(cb.names, a), "prize_description", ""));
				c["characters"] = Characters(a);
				c["gacha_data"] = GachaData(a, tutorial);
			});
			Api("GameTutorialStart", true, c =>
			{
				Account a = c.account;
				List<object> pieces = L(a.tutorial_chara_id);
				foreach (int id in rules.tutorial_piece_characters)
				{
					if (pieces.Count < rules.play.piece_characters && id != a.tutorial_chara_id)
					{
						pieces.Add(id);
					}
				}
				List<object> prizes = new List<object>(), ids = new List<object>();
				foreach (TutorialPrize p in rules.tutorial_prizes)
				{
					prizes.Add(PrizeData(p.prize_type, p.prize_id, p.prize_num));
					ids.Add(p.tutorial_id);
				}
				c["user_data"] = UserData(a);
				c["piece_chara_list"] = pieces;
				c["prize_data_list"] = prizes;
				c["prize_tutorial_id_list"] = ids;
			});
			Api("GameTutorialGameStart", true, c => TutorialFlag(c.p.Int("tutorial_flag_type")));
			Api("GameTutorial", true, c =>
			{
				Account a = c.account;
				int flag = TutorialFlag(c.p.Int("tutorial_flag_type"));
				if (!HasFlag(a, flag))
				{
					a.tutorial_flag |= 1L << flag;
					TutorialPrize prize = rules.tutorial_prizes.Find(p => p.tutorial_id == flag);
					if (prize != null && c.p.Int("is_skip") == 0)
					{
						AddPresent(a, prize.prize_type, prize.prize_id, prize.prize_num, prize.title, c.now);
					}
				}
				c["user_data"] = UserData(a);
				c["present_num"] = LivePresents(c).Count;
			});
			// Skipping the lessons marks them done, with no prizes.
			Api("TutorialSkip", true, c =>
			{
				c.p.Int("step");
				for (int flag = TUTORIAL_PUZZLE_FIRST; flag <= TUTORIAL_PUZZLE_LAST; flag++)
				{
					c.account.tutorial_flag |= 1L << flag;
				}
			});
			// The steps of the purchase tutorial: tutorial_step 1 while it runs, 2 when it is over.
			Api("TutorialPurchase", true, c =>
			{
				Account a = c.account;
				string step = c.p.Str("purchase_step");
				switch (step)
				{
					case "choose_main_cast":
						int id = c.p.Int("character_id");
						if (a.Character(id) == null || (a.tutorial_character_id != 0 && a.tutorial_character_id != id))
						{
							throw new ApiError(ResCode.NOT_ALLOWED, "That cast is not the one chosen.");
						}
						a.tutorial_character_id = id;
						break;
					case "setup":
						if (a.tutorial_step == 0)
						{
							rules.tutorial_purchase_setup.ForEach(p => Give(a, p.prize_type, p.prize_id, p.prize_num));
							a.tutorial_step = 1;
						}
						break;
					case "buy_heart":
						break;
					case "normal_gacha_completed":
						a.tutorial_step = 2;
						a.tutorial_character_id = -1;
						break;
					default:
						throw new ApiError(ResCode.BAD_PARAM, "No tutorial step " + step + ".");
				}
			});
		}

		private Dictionary<string, object> LoginBonus(Account a, long now)
		{
			int n = rules.login_bonus.Count;
			Prize today = rules.login_bonus[(a.login_days - 1) % n];
			AddPresent(a, today.prize_type, today.prize_id, today.prize_num, today.title, now);
			List<object> items = new List<object>();
			int done = (a.login_days - 1) % n + 1;
			for (int i = 0; i < n; i++)
			{
				Prize p = rules.login_bonus[i];
				items.Add(D("prize", PrizeData(p.prize_type, p.prize_id, p.prize_num), "is_mark", i < done ? 1 : 0));
			}
			return D("month", DateTimeOffset.FromUnixTimeMilliseconds(now).LocalDateTime.Month, "login_num", done,
				"reward", L(D("prize", PrizeData(today.prize_type, today.prize_id, today.prize_num))), "message", today.title, "item_list", items);
		}

		private static OwnedCharacter Owned(Account a, int id)
		{
			OwnedCharacter oc = a.Character(id);
			if (oc == null)
			{
				throw new ApiError(ResCode.NOT_FOUND, "That cast is not yours.");
			}
			return oc;
		}

		private static bool HasFlag(Account a, int flag)
		{
			return (a.tutorial_flag & (1L << flag)) != 0;
		}

		private static int TutorialFlag(int flag)
		{
			if (flag <= 0 || flag > 63)
			{
				throw new ApiError(ResCode.BAD_PARAM, "No tutorial " + flag + ".");
			}
			return flag;
		}
	}
}
