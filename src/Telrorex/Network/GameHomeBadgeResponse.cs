using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameHomeBadge: the figures behind the home screen badges and rankings.
	/// </summary>
	public class GameHomeBadgeResponse : ServerWebResponse
	{
		public UserData user_data;
		public int present_num;
		public RankingTable weekly_ranking;
		public RankingTable rival_ranking;
		public int is_party_hiroba_end;
		public int invitation_num;
		public int party_friend_request_num;
		public int party_hiroba_update_num;
		public int new_friend_num;
	}
}
