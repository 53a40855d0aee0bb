using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSetUseCharacter: the player's data after the main character changed.
	/// </summary>
	public class GameSetUseCharacterResponse : ServerWebResponse
	{
		public UserData user_data;
	}
}
