using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "room_item" (DataRoomItemBase): one row per room item.
	/// </summary>
	public class DataRoomItemBaseResponse : ServerWebResponse
	{
		public RoomItemBase[] room_item_base_list;
	}
}
