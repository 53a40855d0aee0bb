using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRoomSaveList: the saved room layouts.
	/// </summary>
	public class GameRoomSaveListResponse : ServerWebResponse
	{
		public int max_slot_num;
		public RoomSaveSlotData[] save_slot_list;
	}
}
