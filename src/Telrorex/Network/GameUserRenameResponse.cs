using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUserRename: the player's data and selectable characters after a rename.
	/// </summary>
	public class GameUserRenameResponse : ServerWebResponse
	{
		public UserData user_data;
		public CharacterListData[] character_list;
	}
}
