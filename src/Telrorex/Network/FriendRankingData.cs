/*
 * One friend's ranking row; score is a long, other numbers ints.
 */
namespace Telrorex.Network
{
	//! フレンドランキングデータ項目
	public class FriendRankingData
	{
		public int	user_id;
		
		public string name;
		
		public int	use_character_id;
		
		public long	score;
		
		public int	time_till_present;
	}
}
