using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameCurtainCall: only the common reply fields.
	/// </summary>
	public class GameCurtainCallResponse : ServerWebResponse
	{
	}
}
