// Stand-in for OnePF.Purchase (OpenIAB): one purchase the store made. OriginalJson is the store's
// purchase record, in the fields of a Google Play purchase; the stand-in store holds no signing key,
// so Signature is empty.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; private set; }
		public string OrderId { get; private set; }
		public string DeveloperPayload { get; private set; }
		public string OriginalJson { get; private set; }
		public string Signature { get; private set; }

		internal Purchase(string sku, string developerPayload)
		{
			Sku = sku;
			OrderId = "STANDIN." + Guid.NewGuid().ToString("N");
			DeveloperPayload = developerPayload;
			OriginalJson = global::MiniJSON.Json.Serialize(new Dictionary<string, object>
			{
				{ "orderId", OrderId },
				{ "productId", sku },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "developerPayload", developerPayload },
				{ "purchaseToken", Guid.NewGuid().ToString("N") },
			});
			Signature = string.Empty;
		}
	}
}
