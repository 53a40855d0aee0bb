using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameFriendMenuTop: the friend request and new friend counts.
	/// </summary>
	public class GameFriendMenuTopResponse : ServerWebResponse
	{
		public int party_friend_request_num;
		public int new_friend_num;
	}
}
