/*
 * Plain records for a play result and account status. They cover stamina, coins, score breakdowns,
 * play counters, player rank and character level changes, ranking tables and resets, score
 * extension, boosts and banners. Most fields are ints. Scores are longs, and before/after pairs
 * let a reader show what changed.
 */
namespace Telrorex.Network
{
	public class StaminaData
	{
		public int stamina;

		public int stamina_recovery_max;

		public int recovery_rest_time;

		public int recovery_time_max;
	}

	public class CoinData
	{
		public int coin;

		public int friend_bonus;

		public int friend_bonus_percent;

		public int is_coin_item_bonus;

		public int item_bonus_rate;
	}

	/// <summary>
	/// Scores are long while bonus amounts and percentages are int, so arithmetic mixing them
	/// widens to long.
	/// </summary>
	public class ScoreData
	{
		public int update_high_score;

		public long score;

		public long high_score;

		public int score_item_bonus;

		public int score_lv_bonus;

		public int score_room_item_bonus;

		public long score_current;

		public int lv_bonus_percent;

		public int item_bonus_percent;

		public int room_item_bonus_percent;
	}

	public class GamePlayData
	{
		public int max_comboo;

		public int miss_match;

		public int fever;

		public int use_skill;

		public int sp_match;

		public int user_timeplus;

		public int use_magnet;

		public int use_pinball;
	}

	/// <summary>
	/// Each before_ rank and experience value has an after_ counterpart; exp stands alone.
	/// </summary>
	public class PlayerRank
	{
		public int before_rank;

		public int before_exp;

		public int before_need_exp;

		public int before_total_exp;

		public int after_rank;

		public int after_exp;

		public int after_need_exp;

		public int after_total_exp;

		public int exp;
	}

	/// <summary>
	/// Same before_/after_ pairing as PlayerRank, extended with score, max level and a
	/// CharaLevelCap taken from the character data records.
	/// </summary>
	public class CharacterLevel
	{
		public int character_id;

		public int possess;

		public int select;

		public int erase;

		public int before_level;

		public int before_exp;

		public int before_need_exp;

		public int before_score;

		public int before_total_exp;

		public int after_level;

		public int after_exp;

		public int after_need_exp;

		public int after_score;

		public int after_total_exp;

		public int max_level;

		public CharaLevelCap level_cap;

		public int cast_exp_up;

		public int piece_score_up;
	}

	public class CharacterScoreData
	{
		public int character_id;

		public int score;

		public int max_score;

		public int sprite_id;
	}

	public class PuzzleItemData
	{
		public int base_puzzle_item_id;

		public int puzzle_item_id;

		public int price;

		public int default_price;

		public int sale_flg;

		public int have_free_ticket_num;

		public string name;

		public string description;
	}

	/// <summary>
	/// The seven ranking_tbl_ arrays are separate fields; this class does not tie their lengths
	/// together.
	/// </summary>
	public class RankingTable
	{
		public long high_score;

		public long before_score;

		public int before_ranking;

		public int now_ranking;

		public int user_index;

		public int before_index;

		public int[] ranking_tbl_user_id;

		public long[] ranking_tbl_score;

		public int[] ranking_tbl_ranking;

		public string[] ranking_tbl_name;

		public int[] ranking_tbl_use_character_id;

		public int[] ranking_tbl_set_award_id;

		public int[] ranking_tbl_time_till_present;
	}

	/// <summary>
	/// Has every RivalRankingReset field plus a long bonus_high_score and a second type/sub/num
	/// triple.
	/// </summary>
	public class WeeklyRankingReset
	{
		public int reset;

		public int ranking;

		public long score;

		public int reward_type;

		public int reward_sub;

		public int reward_num;

		public long bonus_high_score;

		public int bonus_type;

		public int bonus_sub;

		public int bonus_num;
	}

	public class RivalRankingReset
	{
		public int reset;

		public int ranking;

		public long score;

		public int reward_type;

		public int reward_sub;

		public int reward_num;
	}

	public class GameExtension
	{
		public long weekly_high_score;

		public long extension_score;

		public int extension_cp;

		public int bonus_score_percent;

		public int level_bonus_percent;

		public int item_bonus_percent;
	}

	public class ReviewStageInfo
	{
		public int character_id;

		public string character_name;

		public string fairytale_name;
	}

	public class OptionVal
	{
		public int type;

		public int val;
	}

	public class BoostData
	{
		public int enable;

		public int remain_time;
	}

	/// <summary>
	/// Also referenced by EventBase.banner and CastRankingInfo.banner_data; UiInfoWindow builds one
	/// banner widget for each active entry in the network banner list.
	/// </summary>
	public class BannerData
	{
		public string path;

		public int type;

		public int action;

		public string param;
	}
}
