using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGachaExec: the draw results and the player's state after a draw.
	/// </summary>
	public class GameGachaExecResponse : ServerWebResponse
	{
		public GachaResultData[] result;
		public CharacterData[] characters;
		public int[] enable_character_id_list;
		public GachaData gacha_data;
		public UserData user_data;
		public GachaData[] gacha_list;
		public BannerData[] banner_list;
		public int present_num;
		public int is_new_room_item;
		public int is_room_item_over;
		public StaminaData stamina_data;
	}
}
