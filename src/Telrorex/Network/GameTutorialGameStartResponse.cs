using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameTutorialGameStart: only the common reply fields.
	/// </summary>
	public class GameTutorialGameStartResponse : ServerWebResponse
	{
	}
}
