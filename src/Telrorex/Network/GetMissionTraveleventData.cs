/*
 * Travel event records nested three deep: an area, its stages, and each stage's sub_mission_list.
 * Stages and sub-missions repeat area_id and stage_id, so each record names its parents by id as
 * well as by nesting. The same old_value, bonus_value, value and clear_value fields appear at both
 * lower levels.
 */
namespace Telrorex.Network
{
	/// <summary>
	/// 旅エリアデータ
	/// </summary>
	public class TravelEventAreaData
	{
		/// エリアID
		public int area_id;

		/// 本日のエリアクリアフラグ 0:未クリア,1:クリア
		public int is_clear;

		/// 本日のドボンクリアフラグ 0:未クリア,1:クリア
		public int is_sub_comp;

		/// 今回クリアしたエリア数
		public int is_clear_now;

		/// 今回クリアしたドボン数
		public int is_sub_comp_now;

		/// 有効なエリアフラグ 0:無効,1:有効
		public int is_active;

		/// <summary>
		/// Month and day are separate ints here, not a time string like end_tm in EventBase.
		/// </summary>
		public int active_month;

		public int active_date;

		public PrizeData[] prize_data_list;

		public PrizeData[] sub_prize_data_list;

		/// エリアクリア時のお知らせメッセージ
		public string area_clear_message;
	}

	/// <summary>
	/// ステージデータ
	/// </summary>
	public class TravelEventStageData
	{
		public int area_id;

		public int stage_id;

		public string message;

		public int count_type;
		
		/// ボーナス前の数値
		public int old_value;

		/// ボーナス含めた変化数値
		public int bonus_value;

		/// ボーナス込みの最終的な加算値
		public int value;

		public int clear_value;

		/// 有効なステージフラグ 0:無効,1:有効
		public int is_active;

		public int is_special;

		public int is_clear;

		public int is_sub_comp;

		public int is_clear_now;

		public int is_sub_comp_now;

		public PrizeData prize_data;

		public PrizeData sub_prize_data;

		public TravelEventSubMissionData[] sub_mission_list;
	}

	/// <summary>
	/// ドボンデータ
	/// </summary>
	public class TravelEventSubMissionData
	{
		public int area_id;

		public int stage_id;

		public int sub_mission_id;

		public string message;

		public int count_type;
		
		/// ボーナス前の数値
		public int old_value;
		
		/// ボーナス含めた変化数値
		public int bonus_value;
		
		/// ボーナス込みの最終的な加算値
		public int value;

		public int clear_value;

		public int is_clear;

		public int is_clear_now;
	}
}
