using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRecommendedUserList: the recommended users.
	/// </summary>
	public class GameRecommendedUserListResponse : ServerWebResponse
	{
		public FriendData[] user_list;
	}
}
