using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePartyFriendRequest: only the common reply fields.
	/// </summary>
	public class GamePartyFriendRequestResponse : ServerWebResponse
	{
	}
}
