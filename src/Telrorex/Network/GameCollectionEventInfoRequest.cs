using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameCollectionEventInfo". Asks for the state of a collection
	/// event.
	/// Parameters sent: event_id.
	/// </summary>
	public class GameCollectionEventInfoRequest : ServerWebRequest
	{
		private GameCollectionEventInfoRequest(Dictionary<string, object> p) : base("GameCollectionEventInfo", typeof(GameCollectionEventInfoResponse), p)
		{
		}

		public static GameCollectionEventInfoRequest Create(int event_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("event_id", event_id);
			return new GameCollectionEventInfoRequest(p);
		}
	}
}
