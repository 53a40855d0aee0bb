using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameFriendList: the player's friends.
	/// </summary>
	public class GameFriendListResponse : ServerWebResponse
	{
		public FriendData[] friend_list;
	}
}
