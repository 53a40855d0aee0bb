using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRoomEditStart: the room limits and items when editing starts.
	/// </summary>
	public class GameRoomEditStartResponse : ServerWebResponse
	{
		public int room_max_x;
		public int room_max_y;
		public int award_max_x;
		public int floor_max_y;
		public int wall_max_y;
		public int active_save_slot;
		public RoomItemData[] room_item_list;
		public RoomItemBonusData[] room_item_bonus_list;
		public int[] rality_price_list;
		public int is_post_reward_enable;
		public string help_url;
		public int tutorial_flg;
	}
}
