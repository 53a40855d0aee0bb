using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUpdateFacebookFriend: only the common reply fields.
	/// </summary>
	public class GameUpdateFacebookFriendResponse : ServerWebResponse
	{
	}
}
