using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUserRoomPostSNS: whether the room post earned its reward.
	/// </summary>
	public class GameUserRoomPostSNSResponse : ServerWebResponse
	{
		public int is_reword_get;
		public int present_num;
	}
}
