/*
 * Plain records for a collection event. CollectionEventStatus tracks round progress, owned
 * collection ids, prizes and an optional ranking entry. CollectionEventInfo wraps a status with an
 * enable flag and EventBase, and CollectionEventDrop reports what a play dropped.
 */
namespace Telrorex.Network
{
	public class CollectionEventStatus
	{
		public int now_round;
		
		public int round_max;
		
		public int round_clear;
		
		public int all_complete;
		
		public string text_reword;
		
		public int collection_max;

		public int[] have_collection_list;
		
		public PrizeData[] prize_list;

		public int	ranking_enable;

		public EventRankingData	my_ranking;

	}

	public class CollectionEventInfo
	{
		public int is_enable;
		
		public CollectionEventStatus status;

		public EventBase event_base;
	}
	public class CollectionEventDropRate
	{
		public int is_enable;
		
		public int drop_rate;

		public int drop_max;
	}
	public class CollectionEventDropData
	{	
		public string text_drop;
		
		public int[] drop_list;

		public int[] bonus_list;
	}
	/// <summary>
	/// Carries both a single drop_data and status and the array forms drop_data_list and
	/// status_list, all in one record.
	/// </summary>
	public class CollectionEventDrop
	{
		public int is_enable;

		public CollectionEventDropData drop_data;

		public CollectionEventStatus status;
		
		public EventBase event_base;

		public CollectionEventDropData[] drop_data_list;
		
		public CollectionEventStatus[] status_list;

	}
}
