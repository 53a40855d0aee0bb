using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUpdateGoogleFriend: only the common reply fields.
	/// </summary>
	public class GameUpdateGoogleFriendResponse : ServerWebResponse
	{
	}
}
