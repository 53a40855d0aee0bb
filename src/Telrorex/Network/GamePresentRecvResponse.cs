using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePresentRecv: the player's state after presents were received.
	/// </summary>
	public class GamePresentRecvResponse : ServerWebResponse
	{
		public UserData user_data;
		public int present_num;
		public StaminaData stamina;
		public CharacterGet character_get;
		public int is_character_convert_ticket;
		public RoomItemGet room_item_get;
		public PresentData[] present_list;
		public int skill_up_ticket_num;
		public int[] send_heart_user_id_list;
		public int is_new_room_item;
	}
}
