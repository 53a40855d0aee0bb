using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapCompleteIapPurchaseApple: the CP balances after a verified App Store purchase.
	/// </summary>
	public class IapCompleteIapPurchaseAppleResponse : ServerWebResponse
	{
		public int cp;
		public int cp_buy;
		public int cp_free;
		public StaminaData stamina_data;
	}
}
