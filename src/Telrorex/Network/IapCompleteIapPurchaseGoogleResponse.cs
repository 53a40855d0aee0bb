using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapCompleteIapPurchaseGoogle: the CP balances after the server verified a Google
	/// Play receipt.
	/// </summary>
	public class IapCompleteIapPurchaseGoogleResponse : ServerWebResponse
	{
		public int cp;
		public int cp_buy;
		public int cp_free;
		public int cp_destination;
		public StaminaData stamina_data;
	}
}
