/*
 * Completion result: int flags, award and mission texts, and PrizeData rewards.
 */
namespace Telrorex.Network
{
	public class CriticEventComplete
	{
		public int is_complete;
		
		public int award_id;

		public string text_award;
		
		public string text_mission;
		
		public PrizeData[] prize_list;
	}
}
