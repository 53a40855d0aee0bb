/*
 * Plain friend records. FriendData describes one friend with access and present timers, an invite
 * id and a long score. FriendRankingEventData holds point totals and a list of
 * FriendRankingEventClearData levels, each giving its clear point and a prize by type, id and
 * count.
 */
namespace Telrorex.Network
{
	#region データ項目

	//! フレンド基本情報
	public class FriendData
	{
		public int user_id;
		
		public string	name;

		public int		use_character_id;

		public int		last_access;
		
		public int		time_till_present;

		public int		time_till_onedari;

		public int		new_flg;

		public string invite_id;
		
		public long score;
	}
	#endregion

	#region フレンドランキング
	//! フレンド基本情報
	public class FriendRankingEventData
	{
		public int				is_enable;
		
		public int				next_clear_point;
		
		public int				point;

		public FriendRankingEventClearData[]	clear_level_list;
	}
	//! フレンド基本情報
	public class FriendRankingEventClearData
	{
		public int level;

		public int clear_point;

		public int point;

		public int prize_type;

		public int prize_id;

		public int prize_num;
	}
	#endregion
}
