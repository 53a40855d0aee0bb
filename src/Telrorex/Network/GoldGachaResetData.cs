/*
 * Plain container of one string and five public integer fields, with no behavior.
 */
namespace Telrorex.Network
{
	public class GoldGachaResetData
	{
		public string msg;
		public int next_free_seconds;
		public int next_free_seconds_time_got;
		public int prize_id;
		public int prize_num;
		public int prize_type;
	}
}
