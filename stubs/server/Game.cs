// The server stand-in's API dispatch and the rules every API shares: stamina, currencies, levels
// and what a prize gives. The APIs themselves are in the Api*.cs files.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		public class Answer
		{
			public int resCode;
			public string json;
			public string newSession;
		}

		private class Call
		{
			public Params p;
			public Account account;
			public string baseUrl;
			public long now;
			public string newSession;
			public readonly Dictionary<string, object> reply = new Dictionary<string, object>();

			public object this[string key]
			{
				set { reply[key] = value; }
			}
		}

		private delegate void Handler(Call c);

		// Prize types (GameDef.ePRIZE_TYPE).
		private const int PRIZE_STAMINA = 100;
		private const int PRIZE_ITEM = 300;
		private const int PRIZE_COIN = 600;
		private const int PRIZE_CP = 700;
		private const int PRIZE_CHARACTER = 800;
		// GameDef.eEVENT_TYPE.
		private const int EVENT_COLLECTION = 1;
		private const int PRIZE_POINT = 900;
		private const int PRIZE_ROOM_ITEM = 1000;
		// The item id of a skill up ticket (ItemDef.SKILL_UP_TICKET).
		private const int SKILL_UP_TICKET = 100;

		private readonly GameData m_data;
		private readonly Store m_store;
		private readonly object m_lock = new object();
		private readonly Dictionary<string, KeyValuePair<bool, Handler>> m_apis = new Dictionary<string, KeyValuePair<bool, Handler>>();

		public Game(GameData data, Store store)
		{
			m_data = data;
			m_store = store;
			AccountApis();
			HomeApis();
			PuzzleApis();
			GachaApis();
			ShopApis();
			PresentApis();
			OtherApis();
		}

		private Rules rules
		{
			get { return m_data.rules; }
		}

		/// <summary>Adds an API; withSession: it acts on the account of the session.</summary>
		private void Api(string name, bool withSession, Handler handler)
		{
			m_apis[name] = new KeyValuePair<bool, Handler>(withSession, handler);
		}

		/// <summary>Answers one request; null for an API that does not exist.</summary>
		public Answer Handle(string api, string param, string session, string baseUrl)
		{
			KeyValuePair<bool, Handler> entry;
			if (!m_apis.TryGetValue(api, out entry))
			{
				return null;
			}
			lock (m_lock)
			{
				Call c = new Call();
				c.baseUrl = baseUrl;
				c.now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				Dictionary<string, object> reply = new Dictionary<string, object>();
				try
				{
					c.p = new Params(ReadParams(param));
					c.account = m_store.Session(session);
					if (entry.Key && c.account == null)
					{
						throw new ApiError(ResCode.NO_SESSION, "Not logged in.");
					}
					if (c.account != null)
					{
						Refresh(c.account, c.now);
						c.account.last_access_ms = c.now;
					}
					entry.Value(c);
					m_store.Save();
					reply["res_code"] = ResCode.OK;
					reply["client_wait"] = 0;
					foreach (KeyValuePair<string, object> pair in c.reply)
					{
						reply[pair.Key] = pair.Value;
					}
					return new Answer { resCode = ResCode.OK, json = Json.Write(reply), newSession = c.newSession };
				}
				catch (ApiError e)
				{
					// What the request changed before it failed is dropped.
					m_store.Reload();
					reply["res_code"] = e.code;
					reply["client_wait"] = 0;
					reply["res_msg"] = e.Message;
					return new Answer { resCode = e.code, json = Json.Write(reply) };
				}
			}
		}

		private static Dictionary<string, object> ReadParams(string param)
		{
			if (param == null)
			{
				throw new ApiError(ResCode.FATAL, "The request has no parameters.");
			}
			try
			{
				Dictionary<string, object> values = Json.Parse(Framework.EncryptionTool.decrypt(param)) as Dictionary<string, object>;
				if (values != null)
				{
					return values;
				}
			}
			catch (Exception)
			{
			}
			throw new ApiError(ResCode.FATAL, "The request's parameters cannot be read.");
		}

		/// <summary>Time-driven state: stamina recovery, the week of the weekly score, the day of the daily draws and missions.</summary>
		private void Refresh(Account a, long now)
		{
			if (a.stamina >= rules.stamina_max)
			{
				a.stamina_since_ms = now;
			}
			else
			{
				while (a.stamina < rules.stamina_max && now - a.stamina_since_ms >= rules.stamina_recovery_msec)
				{
					a.stamina++;
					a.stamina_since_ms += rules.stamina_recovery_msec;
				}
			}
			DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(now).LocalDateTime;
			string week = ISOWeek.GetYear(local) + "-W" + ISOWeek.GetWeekOfYear(local);
			if (a.week != week)
			{
				a.week = week;
				a.weekly_high_score = 0;
			}
			string day = local.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			if (a.gacha_day != day)
			{
				a.gacha_day = day;
				a.daily_draws.Clear();
				a.daily_plays = 0;
			}
		}

		//==========================================
		//		Currencies and stamina
		//------------------------------------------

		private static void SpendCp(Account a, int n)
		{
			if (n <= 0)
			{
				return;
			}
			if (a.cp < n)
			{
				throw new ApiError(ResCode.NOT_ENOUGH_CP, "Not enough diamonds.");
			}
			int free = Math.Min(a.cp_free, n);
			a.cp_free -= free;
			a.cp_buy -= n - free;
		}

		private static void SpendCoin(Account a, int n)
		{
			if (n <= 0)
			{
				return;
			}
			if (a.coin < n)
			{
				throw new ApiError(ResCode.NOT_ENOUGH_COIN, "Not enough coins.");
			}
			int free = Math.Min(a.coin_free, n);
			a.coin_free -= free;
			a.coin_buy -= n - free;
		}

		private void SpendStamina(Account a, int n, long now)
		{
			if (a.stamina < n)
			{
				throw new ApiError(ResCode.NOT_ENOUGH_STAMINA, "Not enough hearts.");
			}
			if (a.stamina >= rules.stamina_max && a.stamina - n < rules.stamina_max)
			{
				a.stamina_since_ms = now;
			}
			a.stamina -= n;
		}

		//==========================================
		//		Levels
		//------------------------------------------

		private struct Level
		{
			public int lv;
			public int exp;
			public int need;
			public int max;
		}

		/// <summary>The level that total exp reaches in a table of rows (lv, acc_exp, next_need_exp), at most maxLv.</summary>
		private static Level LevelOf(List<LevelBase> table, int total, int maxLv)
		{
			Level level = new Level { lv = 1, max = maxLv };
			LevelBase row = null;
			foreach (LevelBase r in table)
			{
				if (r.lv <= maxLv && r.acc_exp <= total && (row == null || r.lv > row.lv))
				{
					row = r;
				}
			}
			if (row != null)
			{
				level.lv = row.lv;
				level.need = row.lv < maxLv ? row.next_need_exp : 0;
				level.exp = Math.Min(total - row.acc_exp, level.need);
			}
			return level;
		}

		private Level Rank(Account a)
		{
			int max = 1;
			m_data.userRanks.ForEach(r => max = Math.Max(max, r.lv));
			return LevelOf(m_data.userRanks, a.rank_exp, max);
		}

		private Level SkillLevel(OwnedCharacter oc)
		{
			return SkillLevel(oc.character_id, oc.skill_exp);
		}

		private Level SkillLevel(int characterId, int skillExp)
		{
			CharacterBase cb = m_data.Character(characterId);
			return LevelOf(m_data.skillExp, skillExp, cb.skill_level_max);
		}

		private Level CharacterLevel(int characterId, int exp, int maxLevel)
		{
			CharacterExpBase table = m_data.characterExp.Find(t => t.character_id == characterId);
			List<LevelBase> rows = new List<LevelBase>();
			for (int i = 0; i < table.acc_exp_tbl.Length; i++)
			{
				rows.Add(new LevelBase { lv = i + 1, acc_exp = table.acc_exp_tbl[i], next_need_exp = i < table.exp_tbl.Length ? table.exp_tbl[i] : 0 });
			}
			return LevelOf(rows, exp, maxLevel);
		}

		private Level CharacterLevel(OwnedCharacter oc)
		{
			return CharacterLevel(oc.character_id, oc.exp, oc.max_level);
		}

		/// <summary>Exp beyond the level cap is not kept.</summary>
		private void AddCharacterExp(OwnedCharacter oc, int exp)
		{
			CharacterExpBase table = m_data.characterExp.Find(t => t.character_id == oc.character_id);
			int cap = table.acc_exp_tbl[Math.Min(oc.max_level, table.acc_exp_tbl.Length) - 1];
			oc.exp = Math.Min(oc.exp + exp, cap);
		}

		private int CharacterScore(int characterId, int lv)
		{
			return m_data.Character(characterId).default_score + (lv - 1) * rules.score_per_level;
		}

		//==========================================
		//		Prizes
		//------------------------------------------

		/// <summary>
		/// Gives a prize to the account and tells it as a GachaResultData (a character already
		/// owned gives skill exp instead).
		/// </summary>
		private Dictionary<string, object> Give(Account a, int type, int id, int num)
		{
			string name = "";
			string desc = "";
			int rarity = 0;
			bool isNew = false;
			switch (type)
			{
				case PRIZE_STAMINA:
					a.stamina += num;
					break;
				case PRIZE_ITEM when id == SKILL_UP_TICKET:
					a.skill_up_ticket += num;
					break;
				case PRIZE_ITEM:
					PuzzleItemBase item = m_data.puzzleItems.Find(i => i.puzzle_item_id == id);
					if (item == null)
					{
						throw new ApiError(ResCode.NOT_FOUND, "No puzzle item " + id + ".");
					}
					a.item_tickets[id] = a.item_tickets.GetValueOrDefault(id) + num;
					name = Localized(item.names, a);
					desc = Localized(item.descriptions, a);
					break;
				case PRIZE_COIN:
					a.coin_free += num;
					break;
				case PRIZE_CP:
					a.cp_free += num;
					break;
				case PRIZE_POINT:
					a.point += num;
					break;
				case PRIZE_CHARACTER:
					return GiveCharacter(a, id);
				case PRIZE_ROOM_ITEM:
					RoomItemBase ri = m_data.roomItems.Find(r => r.id == id);
					if (ri == null)
					{
						throw new ApiError(ResCode.NOT_FOUND, "No room item " + id + ".");
					}
					isNew = !a.room_items.ContainsKey(id);
					a.room_items[id] = a.room_items.GetValueOrDefault(id) + num;
					name = Localized(ri.names, a);
					desc = Localized(ri.descs, a);
					rarity = ri.rarity;
					break;
				default:
					throw new ApiError(ResCode.NOT_FOUND, "No prize of type " + type + ".");
			}
			return D("prize_type", type, "prize_id", id, "prize_num", num, "character_id", 0, "new_flg", isNew ? 1 : 0,
				"skill_lv", 0, "skill_exp", 0, "old_skill_lv", 0, "old_skill_exp", 0, "skill", Skill(new Level()), "skill_old", Skill(new Level()),
				"skill_exp_base_list", new List<object>(), "exp_percent", 0, "old_exp_percent", 0, "rarity", rarity,
				"prize", PrizeData(type, id, num), "prize_name", name, "prize_description", desc);
		}

		private Dictionary<string, object> GiveCharacter(Account a, int id)
		{
			CharacterBase cb = m_data.Character(id);
			if (cb == null)
			{
				throw new ApiError(ResCode.NOT_FOUND, "No cast " + id + ".");
			}
			OwnedCharacter oc = a.Character(id);
			bool isNew = oc == null;
			if (isNew)
			{
				oc = new OwnedCharacter { character_id = id, max_level = cb.default_max_level };
				a.characters.Add(oc);
			}
			Level old = SkillLevel(oc);
			int oldExp = oc.skill_exp;
			if (!isNew && old.lv < old.max)
			{
				oc.skill_exp++;
			}
			Level now = SkillLevel(oc);
			List<object> skillTable = new List<object>();
			m_data.skillExp.FindAll(r => r.lv <= cb.skill_level_max).ForEach(r => skillTable.Add(D("lv", r.lv, "acc_exp", r.acc_exp, "next_need_exp", r.next_need_exp)));
			return D("prize_type", PRIZE_CHARACTER, "prize_id", id, "prize_num", 1, "character_id", id, "new_flg", isNew ? 1 : 0,
				"skill_lv", now.lv, "skill_exp", oc.skill_exp, "old_skill_lv", old.lv, "old_skill_exp", oldExp,
				"skill", Skill(now), "skill_old", Skill(old), "skill_exp_base_list", skillTable,
				"exp_percent", Percent(now), "old_exp_percent", Percent(old), "rarity", Rarity(id),
				"prize", PrizeData(PRIZE_CHARACTER, id, 1), "prize_name", Localized(cb.names, a), "prize_description", "");
		}

		private static int Percent(Level level)
		{
			return level.need > 0 ? level.exp * 100 / level.need : 100;
		}

		/// <summary>The rarity a cast has in the gacha lineups (the highest), 1 when none.</summary>
		private int Rarity(int characterId)
		{
			int rarity = 1;
			foreach (Gacha g in rules.gachas)
			{
				foreach (GachaItem item in g.lineup)
				{
					if (item.prize_type == PRIZE_CHARACTER && item.prize_id == characterId)
					{
						rarity = Math.Max(rarity, item.rarity);
					}
				}
			}
			return rarity;
		}

		private Present AddPresent(Account a, int type, int id, int num, string title, long now)
		{
			Present present = new Present { uid = a.next_present_uid++, prize_type = type, prize_id = id, prize_num = num, title = title, created_ms = now };
			a.presents.Add(present);
			return present;
		}

		private static string Localized(string[] names, Account a)
		{
			if (names == null || names.Length == 0)
			{
				return "";
			}
			int lang = a != null ? a.language_id : 0;
			return lang >= 0 && lang < names.Length ? names[lang] : names[0];
		}

		/// <summary>A URL of the rules: a relative one is under the server's base URL.</summary>
		private static string Url(Call c, string url)
		{
			return url.Contains("://") ? url : c.baseUrl + url;
		}

		/// <summary>A JSON object from key, value pairs.</summary>
		private static Dictionary<string, object> D(params object[] pairs)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				d[(string)pairs[i]] = pairs[i + 1];
			}
			return d;
		}

		private static List<object> L(params object[] items)
		{
			return new List<object>(items);
		}
	}
}
