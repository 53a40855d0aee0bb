using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRoomSetLoad: the room layout that was loaded.
	/// </summary>
	public class GameRoomSetLoadResponse : ServerWebResponse
	{
		public int active_save_slot;
		public RoomItemSetData[] room_set_list;
		public RoomItemSetData[] award_set_list;
		public RoomItemSetData wallpaper_data;
		public RoomItemSetData carpet_data;
		public RoomItemData[] room_item_list;
	}
}
