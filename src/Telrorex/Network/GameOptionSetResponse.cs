using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameOptionSet: only the common reply fields.
	/// </summary>
	public class GameOptionSetResponse : ServerWebResponse
	{
	}
}
