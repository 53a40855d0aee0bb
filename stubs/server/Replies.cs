// The nested data of the replies, under the keys the game's parsers read
// (src/Telrorex/Network/ServerResponseParseHelperExtension*.cs, ParseStruct_*).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		private Dictionary<string, object> UserData(Account a)
		{
			Level rank = Rank(a);
			return D("user_id", a.user_id, "account_id", a.account_id, "coin", a.coin, "coin_buy", a.coin_buy, "coin_free", a.coin_free,
				"name", a.name, "score", a.high_score, "player_rank", rank.lv, "player_exp", rank.exp, "player_need_exp", rank.need,
				"player_total_exp", a.rank_exp, "player_rank_max", rank.max, "cp", a.cp, "cp_buy", a.cp_buy, "cp_free", a.cp_free,
				"use_character_id", a.use_character_id, "tutorial_step", a.tutorial_step, "tutorial_flag", a.tutorial_flag,
				"tutorial_chara_id", a.tutorial_chara_id, "tutorial_character_id", a.tutorial_character_id);
		}

		private Dictionary<string, object> Stamina(Call c)
		{
			Account a = c.account;
			int rest = a.stamina < rules.stamina_max ? (int)(rules.stamina_recovery_msec - (c.now - a.stamina_since_ms)) : 0;
			return D("stamina", a.stamina, "stamina_recovery_max", rules.stamina_max, "recovery_rest_time", Math.Max(rest, 0),
				"recovery_time_max", rules.stamina_recovery_msec);
		}

		private static Dictionary<string, object> Skill(Level level)
		{
			return D("lv", level.lv, "max_lv", level.max, "exp", level.exp, "need_exp", level.need);
		}

		private Dictionary<string, object> LevelCapData(OwnedCharacter oc, Level level)
		{
			LevelCap cap = rules.level_caps.Find(l => l.max_level == oc.max_level);
			bool unlockable = cap != null && level.lv >= oc.max_level;
			return D("put_on", unlockable ? 1 : 0, "need_coin", cap != null ? cap.need_coin : 0, "now_max", oc.max_level,
				"next_max", cap != null ? cap.next_max_level : oc.max_level);
		}

		private Dictionary<string, object> CharacterData(OwnedCharacter oc)
		{
			Level level = CharacterLevel(oc);
			Level skill = SkillLevel(oc);
			return D("character_id", oc.character_id, "lv", level.lv, "max_level", oc.max_level, "exp", level.exp, "need_exp", level.need,
				"skill_lv", skill.lv, "skill_exp", oc.skill_exp, "skill", Skill(skill), "score", CharacterScore(oc.character_id, level.lv),
				"review_stage", oc.review_stage, "new_flg", oc.new_flg, "new_story_flg", 0, "level_cap", LevelCapData(oc, level));
		}

		private List<object> Characters(Account a)
		{
			List<object> list = new List<object>();
			a.characters.ForEach(oc => list.Add(CharacterData(oc)));
			return list;
		}

		/// <summary>The casts the character list shows: every cast of the master data.</summary>
		private List<object> EnableCharacterIds()
		{
			List<object> list = new List<object>();
			m_data.characters.ForEach(cb => list.Add(cb.id));
			return list;
		}

		private static Dictionary<string, object> PrizeData(int type, int id, int num)
		{
			return D("prize_type", type, "prize_id", id, "prize_num", num);
		}

		private Dictionary<string, object> PresentData(Present p)
		{
			long remain = p.created_ms + rules.present_days * 86400000L - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			string date = DateTimeOffset.FromUnixTimeMilliseconds(p.created_ms).LocalDateTime.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
			return D("uid", p.uid, "prize_type", p.prize_type, "prize_id", p.prize_id, "prize_num", p.prize_num, "title", p.title,
				"date", date, "is_onedari", p.asker_user_id != 0 ? 1 : 0, "remain_time", Math.Max(remain, 0));
		}

		/// <summary>Presents that are past their days are gone.</summary>
		private List<Present> LivePresents(Call c)
		{
			c.account.presents.RemoveAll(p => p.created_ms + rules.present_days * 86400000L <= c.now);
			return c.account.presents;
		}

		/// <summary>The accounts in weekly ranking order (best weekly score first, then the older account).</summary>
		private List<Account> WeeklyOrder()
		{
			List<Account> all = new List<Account>(m_store.accounts);
			all.Sort((x, y) => y.weekly_high_score != x.weekly_high_score ? y.weekly_high_score.CompareTo(x.weekly_high_score) : x.user_id.CompareTo(y.user_id));
			return all;
		}

		/// <summary>The player's place in the weekly ranking (1 the first).</summary>
		private int WeeklyRank(Account a)
		{
			return WeeklyOrder().FindIndex(x => x.user_id == a.user_id) + 1;
		}

		/// <summary>
		/// The weekly ranking table around the player (rivals) or from the top (friends). A play's reply gives the
		/// player's place and weekly score before the play (beforeRank, beforeScore); other replies give them as now.
		/// </summary>
		private Dictionary<string, object> RankingTable(Account a, bool rival, int beforeRank = 0, long beforeScore = -1)
		{
			List<Account> all = WeeklyOrder();
			int mine = all.FindIndex(x => x.user_id == a.user_id);
			int from = rival ? Math.Max(0, mine - 5) : 0;
			int to = rival ? Math.Min(all.Count, mine + 6) : Math.Min(all.Count, 30);
			List<object> ids = new List<object>(), scores = new List<object>(), ranks = new List<object>(), names = new List<object>(),
				charas = new List<object>(), awards = new List<object>(), presents = new List<object>();
			for (int i = from; i < to; i++)
			{
				ids.Add(all[i].user_id);
				scores.Add(all[i].weekly_high_score);
				ranks.Add(i + 1);
				names.Add(all[i].name);
				charas.Add(all[i].use_character_id);
				awards.Add(0);
				presents.Add(0);
			}
			int index = mine >= from && mine < to ? mine - from : -1;
			int before = beforeRank > 0 ? beforeRank : mine + 1;
			int beforeIndex = before - 1 >= from && before - 1 < to ? before - 1 - from : -1;
			return D("high_score", a.weekly_high_score, "before_score", beforeScore >= 0 ? beforeScore : a.weekly_high_score, "before_ranking", before, "now_ranking", mine + 1,
				"user_index", index, "before_index", beforeIndex, "ranking_tbl_user_id", ids, "ranking_tbl_score", scores, "ranking_tbl_ranking", ranks,
				"ranking_tbl_name", names, "ranking_tbl_use_character_id", charas, "ranking_tbl_set_award_id", awards,
				"ranking_tbl_time_till_present", presents);
		}

		private static Dictionary<string, object> Banner()
		{
			return D("path", "", "type", 0, "action", 0, "param", "");
		}

		/// <summary>No event is held on this server.</summary>
		private static Dictionary<string, object> NoEvent()
		{
			return D("is_complete", 0, "is_enable", 0, "view_flg", 0, "event_id", 0, "new_character_id", 0, "end_tm", "", "root", "",
				"event_type", 0, "url_help", "", "url_reward", "", "url_reward_ranking", "", "unit_str", "", "need_heart_num", 0,
				"boost_character_id", 0, "boost_character_id_list", L(), "banner", Banner(), "dialog_flg", 0, "icon_flg", 0);
		}

		/// <summary>The event held now: the collection event of the data, else none.</summary>
		private Dictionary<string, object> EventBase(Call c)
		{
			CollectionEvent e = rules.collection_event;
			if (e == null)
			{
				return NoEvent();
			}
			return D("is_complete", c.account.collection_complete ? 1 : 0, "is_enable", 1, "view_flg", 1, "event_id", e.event_id, "new_character_id", 0,
				"end_tm", e.end_tm, "root", e.root, "event_type", EVENT_COLLECTION, "url_help", Url(c, e.url_help), "url_reward", Url(c, e.url_reward),
				"url_reward_ranking", Url(c, e.url_reward_ranking), "unit_str", "", "need_heart_num", e.need_heart_num, "boost_character_id", 0, "boost_character_id_list", L(),
				"banner", Banner(), "dialog_flg", 1, "icon_flg", 1);
		}

		/// <summary>The player's box of the collection event.</summary>
		private Dictionary<string, object> CollectionStatus(Account a, bool roundClear)
		{
			CollectionEvent e = rules.collection_event;
			if (e == null)
			{
				return NoCollectionStatus();
			}
			return D("now_round", a.collection_round, "round_max", e.round_max, "round_clear", roundClear ? 1 : 0, "all_complete", a.collection_complete ? 1 : 0,
				"text_reword", e.text_reword, "collection_max", e.collection_max, "have_collection_list", a.collection_have.ConvertAll(i => (object)i),
				"prize_list", L(PrizeData(e.prize.prize_type, e.prize.prize_id, e.prize.prize_num)), "ranking_enable", 1,
				"my_ranking", EventRanking(a, EventOrder().FindIndex(x => x.user_id == a.user_id) + 1));
		}

		/// <summary>The collection event's points: the props collected in all its boxes.</summary>
		private int EventPoints(Account a)
		{
			return (a.collection_round - 1) * rules.collection_event.collection_max + a.collection_have.Count;
		}

		/// <summary>The accounts with event points, most first (then the older account).</summary>
		private List<Account> EventOrder()
		{
			List<Account> order = new List<Account>(m_store.accounts).FindAll(x => rules.collection_event != null && EventPoints(x) > 0);
			order.Sort((x, y) => EventPoints(x) != EventPoints(y) ? EventPoints(y).CompareTo(EventPoints(x)) : x.user_id.CompareTo(y.user_id));
			return order;
		}

		/// <summary>A row of the event ranking (rank 0: not ranked).</summary>
		private Dictionary<string, object> EventRanking(Account a, int rank)
		{
			return D("rank", rank, "user_id", a.user_id, "chara", a.use_character_id, "name", a.name, "point", rules.collection_event != null ? EventPoints(a) : 0);
		}

		private static Dictionary<string, object> NoCollectionStatus()
		{
			return D("now_round", 0, "round_max", 0, "round_clear", 0, "all_complete", 0, "text_reword", "", "collection_max", 0,
				"have_collection_list", L(), "prize_list", L(), "ranking_enable", 0,
				"my_ranking", D("rank", 0, "user_id", 0, "chara", 0, "name", "", "point", 0));
		}

		private Dictionary<string, object> GachaData(Account a, Gacha g)
		{
			List<object> lineup = new List<object>(), characterIds = new List<object>(), items = new List<object>();
			int total = 0;
			g.lineup.ForEach(i => total += i.weight);
			int[] byRarity = new int[6];
			foreach (GachaItem item in g.lineup)
			{
				lineup.Add(D("prize_type", item.prize_type, "prize_id", item.prize_id, "rarity", item.rarity, "name", 0, "desc", 0,
					"rate", (item.weight * 100.0 / total).ToString("0.##", CultureInfo.InvariantCulture) + "%"));
				if (item.prize_type == PRIZE_CHARACTER)
				{
					characterIds.Add(item.prize_id);
				}
				else
				{
					items.Add(PrizeData(item.prize_type, item.prize_id, Math.Max(item.prize_num, 1)));
				}
				if (item.rarity >= 1 && item.rarity <= 5)
				{
					byRarity[item.rarity] += item.weight;
				}
			}
			List<object> prices = new List<object>();
			int left = g.daily_limit > 0 ? g.daily_limit - a.daily_draws.GetValueOrDefault(g.gacha_group_id) : int.MaxValue;
			foreach (GachaPrice p in g.prices)
			{
				bool enable = p.count <= left;
				prices.Add(D("gacha_id", p.gacha_id, "count", p.count, "price_type", p.price_type, "price_coin", p.price_coin, "price_cp", p.price_cp,
					"default_price_coin", p.price_coin, "default_price_cp", p.price_cp, "sale_message", "", "have_free_ticket_num", 0,
					"enable", enable ? 1 : 0, "disable_cause", enable ? 0 : 2, "step", 0));
			}
			Dictionary<string, object> d = D("gacha_group_id", g.gacha_group_id, "name", g.name, "gacha_type", g.gacha_type,
				"lineup_character_id_list", characterIds, "lineup_list", lineup, "lineup_item_list", items, "info", g.info, "disp_image_id", g.gacha_group_id,
				"popup_msg", "", "url", "", "banner_file", "", "now_step", 0, "price", prices, "start_tm", "", "end_tm", "",
				"number_count", a.daily_draws.GetValueOrDefault(g.gacha_group_id), "limit_count", g.daily_limit);
			for (int r = 1; r <= 5; r++)
			{
				d["rarity_" + r + "_rate"] = (byRarity[r] * 100.0 / total).ToString("0.##", CultureInfo.InvariantCulture) + "%";
			}
			d["reset"] = D("msg", g.reset_cp > 0 ? "The day's draws come back for " + g.reset_cp + " diamonds." : "", "next_free_seconds", SecondsToTomorrow(),
				"next_free_seconds_time_got", 0, "prize_id", 0, "prize_num", g.reset_cp, "prize_type", g.reset_cp > 0 ? PRIZE_CP : 0);
			return d;
		}

		private List<object> GachaList(Account a)
		{
			List<object> list = new List<object>();
			rules.gachas.ForEach(g => list.Add(GachaData(a, g)));
			return list;
		}

		private static int SecondsToTomorrow()
		{
			DateTime now = DateTime.Now;
			return (int)(now.Date.AddDays(1) - now).TotalSeconds;
		}
	}
}
