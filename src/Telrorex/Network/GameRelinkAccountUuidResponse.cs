using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRelinkAccountUuid: only the common reply fields.
	/// </summary>
	public class GameRelinkAccountUuidResponse : ServerWebResponse
	{
	}
}
