using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of the debug CP grant: the CP balances, and the stamina when the reply carries it.
	/// </summary>
	public class DbgDbgCpShopExecResponse : ServerWebResponse
	{
		public int cp;
		public int cp_buy;
		public int cp_free;
		public StaminaData stamina_data;
	}
}
