using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSelectTutorialCharacter: the player's data after the first character was
	/// chosen.
	/// </summary>
	public class GameSelectTutorialCharacterResponse : ServerWebResponse
	{
		public UserData user_data;
	}
}
