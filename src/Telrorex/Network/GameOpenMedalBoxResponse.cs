using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameOpenMedalBox: the player's data after a medal box was opened.
	/// </summary>
	public class GameOpenMedalBoxResponse : ServerWebResponse
	{
		public UserData user_data;
	}
}
