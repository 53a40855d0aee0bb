// APIs of the account: URLs and texts, registration, login, linking, master data, name, options.
using System;
using System.Collections.Generic;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		private const int USER_NAME_LENGTH_MAX = 10;

		private void AccountApis()
		{
			Api("CommonGetUrl", false, c =>
			{
				Dictionary<string, object> urls = new Dictionary<string, object>();
				foreach (KeyValuePair<string, string> pair in rules.urls)
				{
					urls[pair.Key] = pair.Key == "asset_bundle_ver" ? pair.Value : Url(c, pair.Value);
				}
				c["url_list"] = urls;
				c["env"] = rules.env;
			});
			Api("CommonUserAgreement", false, c =>
			{
				List<object> list = new List<object>();
				rules.user_agreement.ForEach(u => list.Add(D("title", u.title, "text", u.text)));
				c["user_agreement_list"] = list;
			});
			Api("CommonActOnSpecifiedCommercialTransactions", false, c => c["act_on_specified_commercial_transactions"] = rules.commercial_transactions);
			Api("CommonSetSetting", true, c => c.account.language_id = c.p.Int("language_id"));
			// An account can be taken over through a linked social network account.
			Api("CommonCheckEnableTransfer", true, c => c["is_enable"] = 1);
			Api("CommonGetAccountIDFromSnID", false, c =>
			{
				Account a = m_store.FindBySnId(c.p.Str("sn_id"));
				c["account_id"] = a != null ? a.account_id : "";
			});

			Api("GameRegistAccount", false, c =>
			{
				string uuid = c.p.Str("uuid");
				if (uuid.Length == 0)
				{
					throw new ApiError(ResCode.BAD_PARAM, "No device id.");
				}
				Account a = m_store.Create();
				a.uuid = uuid;
				a.name = CheckName(c.p.Str("nickname"));
				a.language_id = c.p.Int("language_id");
				a.coin_free = rules.new_account_coin;
				a.cp_free = rules.new_account_cp;
				a.stamina = rules.stamina_max;
				a.stamina_since_ms = c.now;
				rules.new_account_presents.ForEach(p => AddPresent(a, p.prize_type, p.prize_id, p.prize_num, p.title, c.now));
				c.account = a;
				c.newSession = m_store.OpenSession(a);
				c["account_id"] = a.account_id;
			});
			Api("GameLogin", false, c =>
			{
				Account a = m_store.Find(c.p.Str("account_id"));
				if (a == null)
				{
					throw new ApiError(ResCode.NO_ACCOUNT, "There is no such account.");
				}
				if (a.uuid != c.p.Str("uuid"))
				{
					throw new ApiError(ResCode.DEVICE_MISMATCH, "This account belongs to another device.");
				}
				a.language_id = c.p.Int("language_id");
				c.account = a;
				Refresh(a, c.now);
				c.newSession = m_store.OpenSession(a);
				List<object> urls = new List<object>();
				foreach (KeyValuePair<string, string> pair in rules.login_urls)
				{
					urls.Add(D("name", pair.Key, "url", Url(c, pair.Value)));
				}
				c["user_id"] = a.user_id;
				c["sn_id"] = a.sn_id;
				c["inquiry_id"] = a.user_id.ToString("D9");
				c["use_tutorial_chara_id"] = a.tutorial_chara_id;
				c["tutorial_chara_list"] = rules.tutorial_characters;
				c["url_list"] = urls;
				c["achievement"] = a.achievement;
				// This server takes no money: the game treats it as a sandbox (no purchase tracking).
				c["sandbox"] = 1;
			});

			Api("GameSetSnID", true, c =>
			{
				string snId = c.p.Str("sn_id");
				Account other = m_store.FindBySnId(snId);
				if (other != null && other != c.account)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "That account is linked to another player.");
				}
				c.account.sn_id = snId;
				c["account_id"] = c.account.account_id;
			});
			Api("GameRelinkAccountSnID", true, c =>
			{
				string snId = c.p.Str("sn_id");
				Account other = m_store.FindBySnId(snId);
				if (other != null && other != c.account)
				{
					other.sn_id = "";
				}
				c.account.sn_id = snId;
			});
			// The device takes over the account; only its linked social network account says who it is.
			Api("GameRelinkAccountUuid", true, c =>
			{
				Account a = m_store.Find(c.p.Str("account_id"));
				if (a == null)
				{
					throw new ApiError(ResCode.NO_ACCOUNT, "There is no such account.");
				}
				if (a != c.account && (a.sn_id.Length == 0 || a.sn_id != c.account.sn_id))
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "That account is not linked to this player.");
				}
				a.uuid = c.p.Str("uuid");
			});
			Api("GameRemoveSnID", true, c => c.account.sn_id = "");

			Api("GameGetMasterData", true, c =>
			{
				List<object> md = L(D("name", "master_version", "data", m_data.masterVersion));
				if (c.p.Str("master_version", "") != m_data.masterVersion)
				{
					m_data.masterTables.ForEach(t => md.Add(D("name", t.Key, "data", t.Value)));
				}
				c["md_base"] = md;
			});

			Api("GameUserRename", true, c =>
			{
				c.account.name = CheckName(c.p.Str("name"));
				List<object> list = new List<object>();
				c.account.characters.ForEach(oc => list.Add(D("character_id", oc.character_id)));
				c["user_data"] = UserData(c.account);
				c["character_list"] = list;
			});
			Api("GameUserPersonalData", true, c =>
			{
				long userId = c.p.Long("user_id");
				Account a = userId == 0 ? c.account : m_store.FindByUserId(userId);
				if (a == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such player.");
				}
				OwnedCharacter leader = a.Character(a.use_character_id);
				c["personal_data"] = D("player_level", Rank(a).lv, "leader_character_id", a.use_character_id,
					"leader_character_level", leader != null ? CharacterLevel(leader).lv : 0, "invite_id", a.user_id.ToString(),
					"high_score", a.high_score, "play_count", a.totals.plays, "max_combo", a.totals.max_combo,
					"have_character_num", a.characters.Count, "clear_mission_num", a.missions_cleared,
					"weekly_ranking_history", L(), "rival_ranking_history", L());
			});

			Api("GameOptionSet", true, c =>
			{
				List<int> types = c.p.Ints("type_list");
				List<int> values = c.p.Ints("val_list");
				if (types.Count != values.Count)
				{
					throw new ApiError(ResCode.BAD_PARAM, "Option types and values do not pair.");
				}
				for (int i = 0; i < types.Count; i++)
				{
					c.account.options[types[i]] = values[i];
				}
			});
			Api("GameAchievementSet", true, c => c.account.achievement = c.p.Str("achievement"));
		}

		private static string CheckName(string name)
		{
			name = name.Trim();
			if (name.Length == 0 || name.Length > USER_NAME_LENGTH_MAX)
			{
				throw new ApiError(ResCode.BAD_PARAM, "A name has 1 to " + USER_NAME_LENGTH_MAX + " letters.");
			}
			return name;
		}
	}
}
