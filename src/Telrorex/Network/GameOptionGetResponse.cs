using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameOptionGet: the option values kept by the server.
	/// </summary>
	public class GameOptionGetResponse : ServerWebResponse
	{
		public OptionVal[] param_array;
	}
}
