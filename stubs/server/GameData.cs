// The data files of the server stand-in (data/ beside the program):
//   master.json  the master data tables the game downloads (GameGetMasterData), by data name, and
//                their version; the server reads the same tables for its own sums.
//   rules.json   what the game's server decides: start values, stamina, tutorial, gachas, shop
//                products, real-money products, codes, texts and URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Telrorex.ServerStandIn
{
	public class CharacterBase
	{
		public int id;
		public string[] names;
		public int fairytale_id;
		public int sprite_id;
		public int skill_level_max;
		public int default_score;
		public int default_max_level;
	}

	public class FairytaleBase
	{
		public int id;
		public string[] names;
	}

	public class CharacterExpBase
	{
		public int character_id;
		public int[] acc_exp_tbl;
		public int[] exp_tbl;
	}

	/// <summary>A row of skill_exp or user_rank: the exp that reaches the level and the exp of the level.</summary>
	public class LevelBase
	{
		public int lv;
		public int acc_exp;
		public int next_need_exp;
	}

	public class PuzzleItemBase
	{
		public int puzzle_item_id;
		public string[] names;
		public string[] descriptions;
		public int price;
	}

	public class RoomItemBase
	{
		public int id;
		public int rarity;
		public int type;
		public int kind;
		public int x;
		public int y;
		public string[] names;
		public string[] descs;
		public int price;
		public List<RoomItemParam> param_list = new List<RoomItemParam>();
	}

	public class RoomItemParam
	{
		public int type;
		public int param;
	}

	public class Prize
	{
		public int prize_type;
		public int prize_id;
		public int prize_num;
		public string title;
	}

	public class Rules
	{
		public string env;
		public int stamina_max;
		public int stamina_recovery_msec;
		public int present_days;
		public int new_account_coin;
		public int new_account_cp;
		public List<Prize> new_account_presents = new List<Prize>();
		public int[] tutorial_characters;
		public int[] tutorial_piece_characters;
		public List<TutorialPrize> tutorial_prizes = new List<TutorialPrize>();
		public List<Prize> tutorial_purchase_setup = new List<Prize>();
		/// <summary>The casts offered as main cast in the purchase tutorial (GameUserRename's character_list).</summary>
		public int[] main_cast_candidates;
		/// <summary>The login bonus of each day in turn (given at the day's first top page).</summary>
		public List<Prize> login_bonus = new List<Prize>();
		/// <summary>The collection event held now, or none.</summary>
		public CollectionEvent collection_event;
		/// <summary>The daily missions: each is cleared by as many plays in a day as its clear_value.</summary>
		public List<DailyMission> daily_missions = new List<DailyMission>();
		public int score_per_level;
		public List<LevelCap> level_caps = new List<LevelCap>();
		public PlayRules play;
		public List<Gacha> gachas = new List<Gacha>();
		public List<ShopProduct> shop = new List<ShopProduct>();
		public List<CpProduct> cp_products = new List<CpProduct>();
		public List<Code> codes = new List<Code>();
		public List<PointItem> point_items = new List<PointItem>();
		public List<Prize> invite_prizes = new List<Prize>();
		public int adult_age;
		public string age_message;
		public List<Agreement> user_agreement = new List<Agreement>();
		public string commercial_transactions;
		public string story;
		/// <summary>CommonGetUrl's url_list; a value without "://" is under the server's base URL.</summary>
		public Dictionary<string, string> urls = new Dictionary<string, string>();
		/// <summary>GameLogin's url_list (name, url), the same way.</summary>
		public Dictionary<string, string> login_urls = new Dictionary<string, string>();
		/// <summary>The home screen's banners (GameHome's banner_list).</summary>
		public List<HomeBanner> home_banners = new List<HomeBanner>();
	}

	/// <summary>
	/// A banner (BannerData): its picture's path under banner_url (assets/banner/), and what a tap does
	/// (action, GameDef.eBANNER_ACTION: 1 the gacha, 3 the web page at param, a URL as in urls).
	/// </summary>
	public class HomeBanner
	{
		public string path;
		public int type;
		public int action;
		public string param = "";
	}

	/// <summary>
	/// A collection event: each event play drops one of the box's items not yet collected; a full box
	/// gives the prize and the next round's box, up to round_max boxes.
	/// </summary>
	public class CollectionEvent
	{
		public int event_id;
		/// <summary>The folder of the event's resources (EventBase.root).</summary>
		public string root;
		public string end_tm;
		public int need_heart_num;
		public string url_help;
		public string url_reward;
		public string url_reward_ranking;
		public int collection_max;
		public int round_max;
		public string text_reword;
		public string text_drop;
		public Prize prize;
	}

	public class DailyMission : Prize
	{
		public int id;
		public string message;
		public int clear_value;
	}

	public class TutorialPrize : Prize
	{
		public int tutorial_id;
	}

	public class LevelCap
	{
		public int max_level;
		public int next_max_level;
		public int need_coin;
	}

	public class PlayRules
	{
		public int stamina_cost;
		public string stage_def;
		public int[] last_bonus_roulette_list;
		public int[] sp_list;
		public int score_per_coin;
		public int rank_exp_per_play;
		public int erase_per_exp;
		public int curtain_call_cp;
		public int piece_characters;
	}

	public class Gacha
	{
		public int gacha_group_id;
		public string name;
		public int gacha_type;
		public string info;
		/// <summary>Draws a day; 0 for no limit.</summary>
		public int daily_limit;
		/// <summary>CP that GameGoldGachaReset takes to give the day's draws back.</summary>
		public int reset_cp;
		public List<GachaItem> lineup = new List<GachaItem>();
		public List<GachaPrice> prices = new List<GachaPrice>();
	}

	public class GachaItem
	{
		public int prize_type;
		public int prize_id;
		public int prize_num;
		public int rarity;
		public int weight;
	}

	public class GachaPrice
	{
		public int gacha_id;
		public int count;
		public int price_type;
		public int price_coin;
		public int price_cp;
	}

	public class ShopProduct : Prize
	{
		public int product_id;
		public int shop_category;
		public int price_cp;
		public int prize_base_num;
		public int prize_bonus_num;
	}

	public class CpProduct
	{
		public string product_id;
		public int price;
		public int add_cp_buy;
		public int add_cp_free;
	}

	public class Code
	{
		public string code;
		public string info;
		public List<Prize> presents = new List<Prize>();
	}

	public class PointItem : Prize
	{
		public int shop_item_id;
		public string item_name;
		public int price;
	}

	public class Agreement
	{
		public string title;
		public string text;
	}

	public class GameData
	{
		public readonly string masterVersion;
		/// <summary>The master tables as the game gets them: data name, JSON text.</summary>
		public readonly List<KeyValuePair<string, string>> masterTables = new List<KeyValuePair<string, string>>();
		public readonly List<CharacterBase> characters;
		public readonly List<CharacterExpBase> characterExp;
		public readonly List<FairytaleBase> fairytales;
		public readonly List<LevelBase> skillExp;
		public readonly List<LevelBase> userRanks;
		public readonly List<PuzzleItemBase> puzzleItems;
		public readonly List<RoomItemBase> roomItems;
		public readonly Rules rules;

		public GameData(string dir)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "master.json"))))
			{
				JsonElement root = doc.RootElement;
				masterVersion = root.GetProperty("master_version").GetString();
				JsonElement tables = root.GetProperty("tables");
				foreach (JsonProperty table in tables.EnumerateObject())
				{
					masterTables.Add(new KeyValuePair<string, string>(table.Name, table.Value.GetRawText()));
				}
				characters = List<CharacterBase>(tables, "DataCharacterBase", "character_base_list");
				characterExp = List<CharacterExpBase>(tables, "DataCharacterExpBase", "character_exp_base_list");
				fairytales = List<FairytaleBase>(tables, "DataFairytaleBase", "fairytale_base_list");
				skillExp = List<LevelBase>(tables, "DataSkillExpBase", "skill_exp_base_list");
				userRanks = List<LevelBase>(tables, "DataUserRankBase", "user_rank_base_list");
				puzzleItems = List<PuzzleItemBase>(tables, "DataPuzzleItemBase", "puzzle_item_base_list");
				roomItems = List<RoomItemBase>(tables, "DataRoomItemBase", "room_item_base_list");
			}
			rules = JsonSerializer.Deserialize<Rules>(File.ReadAllText(Path.Combine(dir, "rules.json")), Json.Files);
		}

		private static List<T> List<T>(JsonElement tables, string table, string list)
		{
			return tables.GetProperty(table).GetProperty(list).Deserialize<List<T>>(Json.Files);
		}

		public CharacterBase Character(int id)
		{
			return characters.Find(c => c.id == id);
		}

		public FairytaleBase Fairytale(int id)
		{
			return fairytales.Find(f => f.id == id);
		}

		public Gacha GachaByPrice(int gachaId, out GachaPrice price)
		{
			foreach (Gacha gacha in rules.gachas)
			{
				price = gacha.prices.Find(p => p.gacha_id == gachaId);
				if (price != null)
				{
					return gacha;
				}
			}
			price = null;
			return null;
		}
	}
}
