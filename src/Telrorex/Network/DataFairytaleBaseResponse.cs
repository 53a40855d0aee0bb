using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "fairytale" (DataFairytaleBase): one row per fairy tale.
	/// </summary>
	public class DataFairytaleBaseResponse : ServerWebResponse
	{
		public FairytaleBase[] fairytale_base_list;
	}
}
