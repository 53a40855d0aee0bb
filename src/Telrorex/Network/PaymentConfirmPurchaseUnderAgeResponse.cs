using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of PaymentConfirmPurchaseUnderAge: the store item and purchase id after the parental
	/// confirmation.
	/// </summary>
	public class PaymentConfirmPurchaseUnderAgeResponse : ServerWebResponse
	{
		public string item_id;
		public string uniq_id;
	}
}
