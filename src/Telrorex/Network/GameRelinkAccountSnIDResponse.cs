using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRelinkAccountSnID: only the common reply fields.
	/// </summary>
	public class GameRelinkAccountSnIDResponse : ServerWebResponse
	{
	}
}
