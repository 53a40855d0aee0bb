// What the server stand-in keeps per account (saved in accounts.json).
using System;
using System.Collections.Generic;

namespace Telrorex.ServerStandIn
{
	public class Account
	{
		public string account_id;
		public string uuid;
		public int user_id;
		public string name;
		public string sn_id = "";
		public int language_id;

		public int coin_buy;
		public int coin_free;
		public int cp_buy;
		public int cp_free;
		public int point;
		public int skill_up_ticket;

		public int stamina;
		/// <summary>When the stamina point now recovering began to recover (ms).</summary>
		public long stamina_since_ms;

		public long high_score;
		public long weekly_high_score;
		public string week = "";
		public int rank_exp;

		public int use_character_id;
		public int tutorial_step;
		public long tutorial_flag;
		public int tutorial_chara_id;
		public int tutorial_character_id;
		public bool lesson_draw_done;

		public List<OwnedCharacter> characters = new List<OwnedCharacter>();
		public List<Present> presents = new List<Present>();
		public long next_present_uid = 1;
		/// <summary>Free tickets of puzzle items, by item id.</summary>
		public Dictionary<int, int> item_tickets = new Dictionary<int, int>();
		public Dictionary<int, int> room_items = new Dictionary<int, int>();
		/// <summary>Draws by gacha group, all and today's.</summary>
		public Dictionary<int, int> draws = new Dictionary<int, int>();
		public Dictionary<int, int> daily_draws = new Dictionary<int, int>();
		/// <summary>Plays reported today (the daily missions count them).</summary>
		public int daily_plays;
		/// <summary>Missions cleared, all told (the personal data shows them).</summary>
		public int missions_cleared;
		/// <summary>The first missions (Constants.eFirstMission: beginner, daily, poster), 1 when cleared.</summary>
		public int[] first_missions = new int[3];
		public string gacha_day = "";
		public Dictionary<int, int> options = new Dictionary<int, int>();
		public string achievement = "";
		public List<string> used_codes = new List<string>();
		public List<int> bought_point_items = new List<int>();
		public bool invited;
		/// <summary>When a heart was last sent to or asked of a player, by user id.</summary>
		public Dictionary<int, long> hearts_sent = new Dictionary<int, long>();
		public string login_day = "";
		/// <summary>When the player last sent a request (ms).</summary>
		public long last_access_ms;
		public int login_days;

		/// <summary>The collection event's box: its round and the items collected in it.</summary>
		public int collection_round = 1;
		public List<int> collection_have = new List<int>();
		public bool collection_complete;

		public Play play;
		public int next_play_id = 1;
		public PlayTotals totals = new PlayTotals();

		/// <summary>Birth year and month from the age check; 0 until registered.</summary>
		public int birth_year;
		public int birth_month;
		public List<Purchase> purchases = new List<Purchase>();

		public int coin
		{
			get { return coin_buy + coin_free; }
		}

		public int cp
		{
			get { return cp_buy + cp_free; }
		}

		public OwnedCharacter Character(int id)
		{
			return characters.Find(c => c.character_id == id);
		}
	}

	public class OwnedCharacter
	{
		public int character_id;
		public int exp;
		public int max_level;
		public int skill_exp;
		public int new_flg = 1;
		public int review_stage;
	}

	public class Present
	{
		public long uid;
		public int prize_type;
		public int prize_id;
		public int prize_num;
		public string title;
		public long created_ms;
		/// <summary>A request mail: the player who asks for a heart (0: a present).</summary>
		public int asker_user_id;
	}

	/// <summary>The play begun by GameGameStart and not yet reported by GameGameClear.</summary>
	public class Play
	{
		public int play_id;
		public int is_tutorial;
		/// <summary>The event the play is for (0: a normal play).</summary>
		public int event_id;
		public List<int> items = new List<int>();
	}

	public class PlayTotals
	{
		public int plays;
		public int max_combo;
		public int fever;
		public int use_skill;
		public int sp_match;
		public int broken_combo;
		/// <summary>The plays' best combos summed (max_combo is the best of them), and each count's most in one play.</summary>
		public int combo_sum, max_fever, max_use_skill, max_sp_match, max_broken_combo;
	}

	/// <summary>A real-money purchase begun by IapStartIapPurchaseGoogle.</summary>
	public class Purchase
	{
		public string uniq_id;
		public string product_id;
		public bool need_parental_confirm;
		public bool parental_confirmed;
		/// <summary>The store's order id once credited; a credited purchase is not credited again.</summary>
		public string order_id;
	}
}
