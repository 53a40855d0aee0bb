using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "IapCompleteIapPurchaseGoogle". Sends a Google Play receipt for
	/// the server to verify and credit.
	/// Parameters sent: language, platform_id, store_id, transaction_id, receipt, is_leftover,
	/// bundle_id.
	/// </summary>
	public class IapCompleteIapPurchaseGoogleRequest : ServerWebRequest
	{
		private IapCompleteIapPurchaseGoogleRequest(Dictionary<string, object> p) : base("IapCompleteIapPurchaseGoogle", typeof(IapCompleteIapPurchaseGoogleResponse), p)
		{
		}

		public static IapCompleteIapPurchaseGoogleRequest Create(
			int language,
			int platform_id,
			int store_id,
			string transaction_id,
			string receipt,
			int is_leftover,
			string bundle_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language", language);
			p.Add("platform_id", platform_id);
			p.Add("store_id", store_id);
			p.Add("transaction_id", transaction_id);
			p.Add("receipt", receipt);
			p.Add("is_leftover", is_leftover);
			p.Add("bundle_id", bundle_id);
			return new IapCompleteIapPurchaseGoogleRequest(p);
		}
	}
}
