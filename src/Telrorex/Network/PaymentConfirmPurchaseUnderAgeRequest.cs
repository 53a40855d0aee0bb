using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "PaymentConfirmPurchaseUnderAge". Confirms a purchase that needed
	/// parental confirmation.
	/// Parameters sent: uniq_id.
	/// </summary>
	public class PaymentConfirmPurchaseUnderAgeRequest : ServerWebRequest
	{
		private PaymentConfirmPurchaseUnderAgeRequest(Dictionary<string, object> p) : base("PaymentConfirmPurchaseUnderAge", typeof(PaymentConfirmPurchaseUnderAgeResponse), p)
		{
		}

		public static PaymentConfirmPurchaseUnderAgeRequest Create(string uniq_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("uniq_id", uniq_id);
			return new PaymentConfirmPurchaseUnderAgeRequest(p);
		}
	}
}
