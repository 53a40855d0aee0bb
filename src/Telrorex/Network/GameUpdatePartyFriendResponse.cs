using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUpdatePartyFriend: the friend board refresh state.
	/// </summary>
	public class GameUpdatePartyFriendResponse : ServerWebResponse
	{
		public int regular_mission_clear_num;
		public int reload_time_friend;
		public int is_update_friend;
	}
}
