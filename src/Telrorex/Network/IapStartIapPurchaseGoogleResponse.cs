using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapStartIapPurchaseGoogle: the store item and purchase id, and whether a parent
	/// must confirm the purchase.
	/// </summary>
	public class IapStartIapPurchaseGoogleResponse : ServerWebResponse
	{
		public int need_parental_confirm;
		public string item_id;
		public string uniq_id;
	}
}
