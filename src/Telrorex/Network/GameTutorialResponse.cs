using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameTutorial: the player's data after a tutorial flag was set.
	/// </summary>
	public class GameTutorialResponse : ServerWebResponse
	{
		public UserData user_data;
		public int present_num;
	}
}
