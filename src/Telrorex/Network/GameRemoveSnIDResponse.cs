using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRemoveSnID: only the common reply fields.
	/// </summary>
	public class GameRemoveSnIDResponse : ServerWebResponse
	{
	}
}
