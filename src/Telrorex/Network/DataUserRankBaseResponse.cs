using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "user_rank" (DataUserRankBase): one row per player rank.
	/// </summary>
	public class DataUserRankBaseResponse : ServerWebResponse
	{
		public UserRankBase[] user_rank_base_list;
	}
}
