using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "award" (DataAwardBase): one row per award.
	/// </summary>
	public class DataAwardBaseResponse : ServerWebResponse
	{
		public AwardBase[] award_base_list;
	}
}
