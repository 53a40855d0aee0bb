using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameEventRankingInfo: the requested event ranking rows and the player's own row.
	/// </summary>
	public class GameEventRankingInfoResponse : ServerWebResponse
	{
		public EventRankingData[] event_ranking_list;
		public EventRankingData my_ranking;
	}
}
