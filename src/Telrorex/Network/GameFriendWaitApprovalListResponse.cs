using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameFriendWaitApprovalList: the users whose friend requests wait for approval.
	/// </summary>
	public class GameFriendWaitApprovalListResponse : ServerWebResponse
	{
		public FriendData[] user_list;
	}
}
