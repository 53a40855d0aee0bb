using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameEventRankingInfo". Asks for an event ranking: the top rows or
	/// the rows around the player (GameDef.eEVENT_RANKING_TYPE).
	/// Parameters sent: event_id, ranking_type.
	/// </summary>
	public class GameEventRankingInfoRequest : ServerWebRequest
	{
		private GameEventRankingInfoRequest(Dictionary<string, object> p) : base("GameEventRankingInfo", typeof(GameEventRankingInfoResponse), p)
		{
		}

		public static GameEventRankingInfoRequest Create(int event_id, int ranking_type)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("event_id", event_id);
			p.Add("ranking_type", ranking_type);
			return new GameEventRankingInfoRequest(p);
		}
	}
}
