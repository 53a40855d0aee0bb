/*
 * Mission records. MissionData is one mission: a progress value against clear_value, lock and
 * clear flags, a long remaining time and a prize triple. PosterData groups missions into a poster
 * with its own completion prize and the ids of missions already cleared.
 */
namespace Telrorex.Network
{
	/// <summary>
	/// ミッションデータ
	/// </summary>
	public class MissionData
	{
		public int id;

		public int event_type;

		public string title;

		public string message;

		public int count_type;

		public int level;

		public int is_lock;

		public int is_clear;

		public int is_complete;

		public int value;

		public int clear_value;

		public int character_id;

		/// <summary>
		/// A long count; with the milli naming, 90000 reads as 90 seconds.
		/// </summary>
		public long remain_time_milli;

		public int prize_type;

		public int prize_id;

		public int prize_num;

		public int sale_flg;

		public int poster_id;
	}

	/// <summary>
	/// クリティカルイベントフラグ
	/// </summary>
	public class MissionDispCriticEvent
	{
		/// クリティカルイベントフラグ
		public int enable;

		/// クリティカルイベントタイプ
		public int event_type;

		public string name;

		public string end_tm;
	}

	public class PosterData
	{
		public int id;

		public int difficulty;

		public string message;

		public string cast_name;

		public int is_open;

		public int is_active;

		public int is_active_once;

		public int is_clear;

		public int comp_prize_type;

		public int comp_prize_id;

		public int comp_prize_num;

		public MissionData[] poster_mission_list;

		public int[] clear_mission_id_list;
	}
}
