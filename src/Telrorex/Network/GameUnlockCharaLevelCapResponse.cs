using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUnlockCharaLevelCap: the player's data and characters after a level cap was
	/// raised.
	/// </summary>
	public class GameUnlockCharaLevelCapResponse : ServerWebResponse
	{
		public UserData user_data;
		public CharacterData[] characters;
		public int[] enable_character_id_list;
	}
}
