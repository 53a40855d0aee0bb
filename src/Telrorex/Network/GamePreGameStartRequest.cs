using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePreGameStart". Asks for the item selection shown before a
	/// play; event_id and hiroba_id are 0 outside an event or hiroba.
	/// Parameters sent: event_id, hiroba_id.
	/// </summary>
	public class GamePreGameStartRequest : ServerWebRequest
	{
		private GamePreGameStartRequest(Dictionary<string, object> p) : base("GamePreGameStart", typeof(GamePreGameStartResponse), p)
		{
		}

		public static GamePreGameStartRequest Create(int event_id, long hiroba_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("event_id", event_id);
			p.Add("hiroba_id", hiroba_id);
			return new GamePreGameStartRequest(p);
		}
	}
}
