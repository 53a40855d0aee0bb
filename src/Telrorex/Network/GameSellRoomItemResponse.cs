using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSellRoomItem: only the common reply fields.
	/// </summary>
	public class GameSellRoomItemResponse : ServerWebResponse
	{
	}
}
