// APIs of a play: item selection, start, time extension, clear; the daily missions (plays of the day).
using System;
using System.Collections.Generic;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		// Puzzle items (GameDef.ePUZZLE_ITEM) with an effect the server sums.
		private const int ITEM_SCORE_UP = 4;
		private const int ITEM_EXP_UP = 5;
		private const int ITEM_COIN_UP = 6;
		// Special pieces (PieceParam.eSpecialKindID).
		private const int SP_TIME_PLUS = 10001;
		private const int SP_MAGNET = 10002;
		private const int SP_PINBALL = 10003;

		private void PuzzleApis()
		{
			Api("GamePreGameStart", true, c =>
			{
				NoEventOrPlaza(c);
				List<object> items = new List<object>();
				foreach (PuzzleItemBase item in m_data.puzzleItems)
				{
					items.Add(D("base_puzzle_item_id", item.puzzle_item_id, "puzzle_item_id", item.puzzle_item_id, "price", item.price, "default_price", item.price,
						"sale_flg", 0, "have_free_ticket_num", c.account.item_tickets.GetValueOrDefault(item.puzzle_item_id),
						"name", Localized(item.names, c.account), "description", Localized(item.descriptions, c.account)));
				}
				c["puzzle_item_list"] = items;
				c["daily_mission_list"] = DailyMissions(c.account, c.now);
				c["limited_mission_list"] = L();
				c["hiroba_status"] = D("rule_category", 0, "text", "", "target_score", 0);
				c["hiroba_onechance_played"] = 0;
				c["hiroba_invitation_played"] = 0;
				c["event_name"] = "";
				c["boost_data"] = D("enable", 0, "remain_time", 0);
			});
			Api("GameGameStart", true, c =>
			{
				Account a = c.account;
				NoEventOrPlaza(c);
				if (a.Character(a.use_character_id) == null)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "No main cast is chosen.");
				}
				Play play = new Play { play_id = a.next_play_id++ };
				// The first play of the tutorial costs nothing.
				play.is_tutorial = c.p.Int("is_tutorial") == 1 && !HasFlag(a, TUTORIAL_PUZZLE_HIGH_SCORE) && a.totals.plays == 0 ? 1 : 0;
				play.event_id = c.p.Has("event_id") ? c.p.Int("event_id") : 0;
				foreach (int id in c.p.Ints("buy_item_list"))
				{
					PuzzleItemBase item = m_data.puzzleItems.Find(i => i.puzzle_item_id == id);
					if (item == null || play.items.Contains(id))
					{
						throw new ApiError(ResCode.BAD_PARAM, "No puzzle item " + id + ".");
					}
					if (a.item_tickets.GetValueOrDefault(id) > 0)
					{
						a.item_tickets[id]--;
					}
					else
					{
						SpendCoin(a, item.price);
					}
					play.items.Add(id);
				}
				if (play.is_tutorial == 0)
				{
					SpendStamina(a, play.event_id != 0 ? rules.collection_event.need_heart_num : rules.play.stamina_cost, c.now);
				}
				a.play = play;

				List<object> scores = new List<object>();
				foreach (int id in PieceCharacters(a))
				{
					OwnedCharacter oc = a.Character(id);
					int lv = oc != null ? CharacterLevel(oc).lv : 1;
					int max = oc != null ? oc.max_level : m_data.Character(id).default_max_level;
					scores.Add(D("character_id", id, "score", CharacterScore(id, lv), "max_score", CharacterScore(id, max), "sprite_id", m_data.Character(id).sprite_id));
				}
				c["user_data"] = UserData(a);
				c["stamina"] = Stamina(c);
				c["chara_score_data"] = scores;
				c["game_extension"] = D("weekly_high_score", a.weekly_high_score, "extension_score", 0, "extension_cp", rules.play.curtain_call_cp,
					"bonus_score_percent", 0, "level_bonus_percent", 0, "item_bonus_percent", play.items.Contains(ITEM_SCORE_UP) ? 100 : 0);
				c["last_bonus_roulette_list"] = rules.play.last_bonus_roulette_list;
				c["stage_def"] = rules.play.stage_def;
				c["sp_list"] = rules.play.sp_list;
				c["use_item_id_array"] = play.items;
				c["sp_stage_effects"] = D("bg_id", 0, "bgm", "", "bgm_fever", "");
				// An event play of the collection event drops one prop (the box's next).
				c["event_type"] = play.event_id != 0 ? EVENT_COLLECTION : 0;
				c["collection_event_drop_rate"] = D("is_enable", play.event_id != 0 ? 1 : 0, "drop_rate", play.event_id != 0 ? 100 : 0, "drop_max", play.event_id != 0 ? 1 : 0);
				c["puzzle_play_id"] = play.play_id;
				c["curtain_call_for_review"] = 0;
				c["is_enable_swipe_guide"] = HasFlag(a, TUTORIAL_PUZZLE_HIGH_SCORE) ? 0 : 1;
				c["room_item_bonus_list"] = L();
			});
			// More time at the end of a play, for diamonds.
			Api("GameCurtainCall", true, c =>
			{
				if (c.account.play == null)
				{
					throw new ApiError(ResCode.NO_PLAY, "No play is under way.");
				}
				SpendCp(c.account, rules.play.curtain_call_cp);
			});
			Api("GameGameClear", true, c => GameClear(c));

			Api("GameMissionList", true, c =>
			{
				c["regular_mission_list"] = L();
				c["daily_mission_list"] = DailyMissions(c.account, c.now);
				c["limited_mission_list"] = L();
				c["poster_list"] = L();
				c["regular_mission_clear_num"] = 0;
				c["limited_mission_clear_num"] = 0;
				c["daily_mission_sale_flg"] = 0;
				c["critic_event"] = D("enable", 0, "event_type", 0, "name", "", "end_tm", "");
				c["limited_mission_end_tm"] = "";
			});
		}

		/// <summary>This server holds no plaza, and no event but the collection event of its data.</summary>
		private void NoEventOrPlaza(Call c)
		{
			if (c.p.Has("event_id") && c.p.Long("event_id") != 0 && (rules.collection_event == null || c.p.Long("event_id") != rules.collection_event.event_id))
			{
				throw new ApiError(ResCode.NOT_FOUND, "There is no such event.");
			}
			if (c.p.Has("hiroba_id") && c.p.Long("hiroba_id") != 0)
			{
				throw new ApiError(ResCode.NOT_FOUND, "There is no such plaza.");
			}
		}

		/// <summary>The casts whose pieces a play has: the main cast, the other owned casts, then casts of its story and the rest.</summary>
		private List<int> PieceCharacters(Account a)
		{
			List<int> ids = new List<int> { a.use_character_id };
			int story = m_data.Character(a.use_character_id).fairytale_id;
			List<int> candidates = a.characters.ConvertAll(oc => oc.character_id);
			candidates.AddRange(m_data.characters.FindAll(cb => cb.fairytale_id == story).ConvertAll(cb => cb.id));
			candidates.AddRange(m_data.characters.ConvertAll(cb => cb.id));
			foreach (int id in candidates)
			{
				if (ids.Count < rules.play.piece_characters && !ids.Contains(id))
				{
					ids.Add(id);
				}
			}
			return ids;
		}

		private void GameClear(Call c)
		{
			Account a = c.account;
			Play play = a.play;
			if (play == null)
			{
				throw new ApiError(ResCode.NO_PLAY, "No play is under way.");
			}
			long played = c.p.Long("score");
			List<int> pieces = c.p.Ints("piece_id_list");
			List<int> erased = c.p.Ints("erase_piece_num_list");
			if (played < 0 || pieces.Count != erased.Count)
			{
				throw new ApiError(ResCode.BAD_PARAM, "The record of the play does not add up.");
			}

			// The score item's bonus in tenths of a percent, as the game reads it.
			int itemBonusPercent = play.items.Contains(ITEM_SCORE_UP) ? 100 : 0;
			long itemBonus = played * itemBonusPercent / 1000;
			long score = played + itemBonus;
			bool highScore = score > a.high_score;
			int rankBeforePlay = WeeklyRank(a);
			long weeklyBeforePlay = a.weekly_high_score;
			a.high_score = Math.Max(a.high_score, score);
			a.weekly_high_score = Math.Max(a.weekly_high_score, score);

			int coinRate = play.items.Contains(ITEM_COIN_UP) ? 50 : 0;
			int coin = (int)Math.Min(score / rules.play.score_per_coin, 999999);
			coin += coin * coinRate / 100;
			a.coin_free += coin;

			Level rankBefore = Rank(a);
			int rankExp = rules.play.rank_exp_per_play * (play.items.Contains(ITEM_EXP_UP) ? 2 : 1);
			int totalBefore = a.rank_exp;
			a.rank_exp += rankExp;
			Level rankAfter = Rank(a);

			List<object> levels = new List<object>();
			for (int i = 0; i < pieces.Count; i++)
			{
				OwnedCharacter oc = a.Character(pieces[i]);
				if (oc == null || levels.Exists(l => (int)((Dictionary<string, object>)l)["character_id"] == oc.character_id))
				{
					continue;
				}
				Level before = CharacterLevel(oc);
				int expBefore = oc.exp;
				AddCharacterExp(oc, Math.Max(erased[i], 0) / rules.play.erase_per_exp);
				Level after = CharacterLevel(oc);
				levels.Add(D("character_id", oc.character_id, "possess", 1, "select", oc.character_id == a.use_character_id ? 1 : 0, "erase", erased[i],
					"before_level", before.lv, "before_exp", before.exp, "before_need_exp", before.need, "before_score", CharacterScore(oc.character_id, before.lv),
					"before_total_exp", expBefore, "after_level", after.lv, "after_exp", after.exp, "after_need_exp", after.need,
					"after_score", CharacterScore(oc.character_id, after.lv), "after_total_exp", oc.exp, "max_level", oc.max_level,
					"level_cap", LevelCapData(oc, after), "cast_exp_up", 0, "piece_score_up", 0));
			}

			// A play that reached the story's last act (the revue) opens the main cast's story; the result tells of it the first time.
			OwnedCharacter main = a.Character(a.use_character_id);
			bool storyOpened = c.p.Int("is_reach_review_stage", 0) == 1 && main != null && main.review_stage == 0;
			if (storyOpened)
			{
				main.review_stage = 1;
			}

			int maxCombo = c.p.Int("max_combo", 0);
			int fever = c.p.Int("fever", 0);
			int useSkill = c.p.Int("use_skill", 0);
			int spMatch = c.p.Int("sp_match", 0);
			int broken = c.p.Int("broken_combo", 0);
			List<int> spKinds = c.p.Ints("appear_sp_piece_kind_list");
			List<int> spNums = c.p.Ints("appear_sp_piece_num_list");
			Func<int, int> sp = kind => { int i = spKinds.IndexOf(kind); return i >= 0 && i < spNums.Count ? spNums[i] : 0; };
			Dictionary<string, object> now = PlayData(maxCombo, broken, fever, useSkill, spMatch, sp(SP_TIME_PLUS), sp(SP_MAGNET), sp(SP_PINBALL));
			PlayTotals t = a.totals;
			t.plays++;
			t.max_combo = Math.Max(t.max_combo, maxCombo);
			t.fever += fever;
			t.use_skill += useSkill;
			t.sp_match += spMatch;
			t.broken_combo += broken;
			t.combo_sum += maxCombo;
			t.max_fever = Math.Max(t.max_fever, fever);
			t.max_use_skill = Math.Max(t.max_use_skill, useSkill);
			t.max_sp_match = Math.Max(t.max_sp_match, spMatch);
			t.max_broken_combo = Math.Max(t.max_broken_combo, broken);
			a.play = null;
			// A daily mission is cleared by the play that reaches its count; its prize goes to the mailbox.
			a.daily_plays++;
			List<object> clearedDaily = new List<object>();
			foreach (DailyMission m in rules.daily_missions)
			{
				if (a.daily_plays == m.clear_value)
				{
					AddPresent(a, m.prize_type, m.prize_id, m.prize_num, m.title, c.now);
					clearedDaily.Add(MissionData(a, m, c.now));
					a.missions_cleared++;
				}
			}
			// The first missions (Constants.eFirstMission) this play clears: the beginner missions (this server holds none, so
			// the first play clears them), a daily mission (its prize given); never a poster, as none is held.
			int[] firstNow = { 1 - a.first_missions[0], clearedDaily.Count > 0 ? 1 - a.first_missions[1] : 0, 0 };
			for (int i = 0; i < firstNow.Length; i++)
			{
				a.first_missions[i] |= firstNow[i];
			}

			c["user_data"] = UserData(a);
			c["stamina"] = Stamina(c);
			c["score"] = D("update_high_score", highScore ? 1 : 0, "score", score, "high_score", a.high_score, "score_item_bonus", itemBonus,
				"score_lv_bonus", 0, "score_room_item_bonus", 0, "score_current", played, "lv_bonus_percent", 0,
				"item_bonus_percent", itemBonusPercent, "room_item_bonus_percent", 0);
			c["coin"] = D("coin", coin, "friend_bonus", 0, "friend_bonus_percent", 0, "is_coin_item_bonus", coinRate > 0 ? 1 : 0, "item_bonus_rate", coinRate);
			c["player_rank"] = D("before_rank", rankBefore.lv, "before_exp", rankBefore.exp, "before_need_exp", rankBefore.need, "before_total_exp", totalBefore,
				"after_rank", rankAfter.lv, "after_exp", rankAfter.exp, "after_need_exp", rankAfter.need, "after_total_exp", a.rank_exp, "exp", rankExp);
			c["play_data_now"] = now;
			// The averages go ×100 (the game shows them with one decimal), the bests as they are.
			c["play_data_average"] = PlayData(t.combo_sum * 100 / t.plays, t.broken_combo * 100 / t.plays, t.fever * 100 / t.plays, t.use_skill * 100 / t.plays,
				t.sp_match * 100 / t.plays, 0, 0, 0);
			c["play_data_max"] = PlayData(t.max_combo, t.max_broken_combo, t.max_fever, t.max_use_skill, t.max_sp_match, 0, 0, 0);
			c["character_level_list"] = levels;
			c["clear_sub_mission_list"] = L();
			c["clear_regular_mission_list"] = L();
			c["clear_daily_mission_list"] = clearedDaily;
			c["clear_limited_mission_list"] = L();
			c["clear_beginner_mission_list"] = L();
			c["is_all_area_clear_now"] = 0;
			c["active_poster_list"] = L();
			c["present_num"] = LivePresents(c).Count;
			c["weekly_ranking"] = RankingTable(a, false, rankBeforePlay, weeklyBeforePlay);
			c["rival_ranking"] = RankingTable(a, true, rankBeforePlay, weeklyBeforePlay);
			c["is_first_start_review_stage"] = storyOpened ? 1 : 0;
			CharacterBase mainBase = storyOpened ? m_data.Character(main.character_id) : null;
			c["review_stage_info"] = storyOpened
				? D("character_id", main.character_id, "character_name", Localized(mainBase.names, a), "fairytale_name", Localized(m_data.Fairytale(mainBase.fairytale_id)?.names, a))
				: D("character_id", 0, "character_name", "", "fairytale_name", "");
			c["is_tutorial"] = play.is_tutorial;
			c["collection_event_drop"] = play.event_id != 0 ? CollectionDrop(c) : D("is_enable", 0, "drop_data", D("text_drop", "", "drop_list", L(), "bonus_list", L()),
				"status", NoCollectionStatus(), "event_base", NoEvent(), "drop_data_list", L(), "status_list", L());
			c["critic_event_complete"] = D("is_complete", 0, "award_id", 0, "text_award", "", "text_mission", "", "prize_list", L());
			c["pre_release_event_result"] = D("event_base", NoEvent(), "round", 0, "is_clear", 0);
			c["hiroba_play_result"] = D("rule_category", 0, "text", "", "target_score", 0, "target_user_name", "", "is_success", 0, "prize_data", PrizeData(0, 0, 0));
			c["gacha_push_flg"] = 0;
			c["gacha_banner_data"] = Banner();
			c["new_character_id_list"] = L();
			c["first_mission_clear_flg_list"] = a.first_missions;
			c["first_mission_clear_now_flg_list"] = firstNow;
			c["is_first_mission_clear_all"] = Array.IndexOf(a.first_missions, 0) < 0 ? 1 : 0;
			c["travel_medal_box_list"] = L();
			c["force_disp_beginner_tutorial"] = 0;
		}

		/// <summary>
		/// An event play of the collection event drops the first item the box lacks; a full box gives its prize
		/// (to the mailbox) and the next round's empty box, until the last round's box is full.
		/// </summary>
		private Dictionary<string, object> CollectionDrop(Call c)
		{
			Account a = c.account;
			CollectionEvent e = rules.collection_event;
			List<object> drops = new List<object>();
			bool roundClear = false;
			if (!a.collection_complete)
			{
				int item = 1;
				while (a.collection_have.Contains(item))
				{
					item++;
				}
				a.collection_have.Add(item);
				drops.Add(item);
				if (a.collection_have.Count >= e.collection_max)
				{
					roundClear = true;
					AddPresent(a, e.prize.prize_type, e.prize.prize_id, e.prize.prize_num, e.prize.title, c.now);
				}
			}
			Dictionary<string, object> drop = D("text_drop", e.text_drop, "drop_list", drops, "bonus_list", L());
			Dictionary<string, object> status = CollectionStatus(a, roundClear);
			if (roundClear)
			{
				// The next box (or none after the last round).
				a.collection_complete = a.collection_round >= e.round_max;
				if (!a.collection_complete)
				{
					a.collection_round++;
					a.collection_have.Clear();
				}
			}
			return D("is_enable", 1, "drop_data", drop, "status", status, "event_base", EventBase(c), "drop_data_list", L(drop), "status_list", L(status));
		}

		/// <summary>The daily missions with today's plays counted.</summary>
		private List<object> DailyMissions(Account a, long now)
		{
			return rules.daily_missions.ConvertAll(m => (object)MissionData(a, m, now));
		}

		private static Dictionary<string, object> MissionData(Account a, DailyMission m, long now)
		{
			DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(now).LocalDateTime;
			long left = (long)(local.Date.AddDays(1) - local).TotalMilliseconds;
			int done = a.daily_plays >= m.clear_value ? 1 : 0;
			return D("id", m.id, "event_type", 0, "title", m.title, "message", m.message, "count_type", 0, "level", 0, "is_lock", 0,
				"is_clear", done, "is_complete", done, "value", Math.Min(a.daily_plays, m.clear_value), "clear_value", m.clear_value, "character_id", 0,
				"remain_time_milli", left, "prize_type", m.prize_type, "prize_id", m.prize_id, "prize_num", m.prize_num, "sale_flg", 0, "poster_id", 0);
		}

		private static Dictionary<string, object> PlayData(int maxCombo, int miss, int fever, int skill, int spMatch, int timePlus, int magnet, int pinball)
		{
			return D("max_comboo", maxCombo, "miss_match", miss, "fever", fever, "use_skill", skill, "sp_match", spMatch,
				"user_timeplus", timePlus, "use_magnet", magnet, "use_pinball", pinball);
		}
	}
}
