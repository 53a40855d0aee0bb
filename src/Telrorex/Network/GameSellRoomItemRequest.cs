using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSellRoomItem". Exchanges owned room items (not placed ones)
	/// for points. Parameters sent: item_id, num.
	/// </summary>
	public class GameSellRoomItemRequest : ServerWebRequest
	{
		private GameSellRoomItemRequest(Dictionary<string, object> p) : base("GameSellRoomItem", typeof(GameSellRoomItemResponse), p)
		{
		}

		public static GameSellRoomItemRequest Create(int item_id, int num)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("item_id", item_id);
			p.Add("num", num);
			return new GameSellRoomItemRequest(p);
		}
	}
}
