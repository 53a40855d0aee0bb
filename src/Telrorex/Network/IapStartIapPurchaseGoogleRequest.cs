using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "IapStartIapPurchaseGoogle". Starts a Google Play purchase.
	/// Parameters sent: language, platform_id, store_id, product_id, bundle_id.
	/// </summary>
	public class IapStartIapPurchaseGoogleRequest : ServerWebRequest
	{
		private IapStartIapPurchaseGoogleRequest(Dictionary<string, object> p) : base("IapStartIapPurchaseGoogle", typeof(IapStartIapPurchaseGoogleResponse), p)
		{
		}

		public static IapStartIapPurchaseGoogleRequest Create(
			int language,
			int platform_id,
			int store_id,
			string product_id,
			string bundle_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language", language);
			p.Add("platform_id", platform_id);
			p.Add("store_id", store_id);
			p.Add("product_id", product_id);
			p.Add("bundle_id", bundle_id);
			return new IapStartIapPurchaseGoogleRequest(p);
		}
	}
}
