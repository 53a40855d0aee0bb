using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGameStart". Starts a play: the items bought for it, the event
	/// type and id (0 outside an event), the plaza (0 outside one), and 1 for the first play of the
	/// tutorial.
	/// Parameters sent: buy_item_list, event_type, event_id, hiroba_id, is_tutorial.
	/// </summary>
	public class GameGameStartRequest : ServerWebRequest
	{
		private GameGameStartRequest(Dictionary<string, object> p) : base("GameGameStart", typeof(GameGameStartResponse), p)
		{
		}

		public static GameGameStartRequest Create(int[] buy_item_list, int event_type, int event_id, long hiroba_id, int is_tutorial)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("buy_item_list", buy_item_list);
			p.Add("event_type", event_type);
			p.Add("event_id", event_id);
			p.Add("hiroba_id", hiroba_id);
			p.Add("is_tutorial", is_tutorial);
			return new GameGameStartRequest(p);
		}
	}
}
