using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameFriendPresents: only the common reply fields.
	/// </summary>
	public class GameFriendPresentsResponse : ServerWebResponse
	{
	}
}
