// Stand-in for OnePF.SkuDetails (OpenIAB): what the store says about one product. The stand-in store's
// catalogue is the small table below (the server's real-money products, data/rules.json cp_products):
// the title is the id, the price is as the store formats it, with its currency. A product not in it has
// no price or currency.
using System.Collections.Generic;

namespace OnePF
{
	public class SkuDetails
	{
		private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
		{
			{ "standin.diamond.10", "¥120" },
			{ "standin.diamond.55", "¥600" },
			{ "standin.diamond.120", "¥1,200" },
		};

		public string Sku { get; private set; }
		public string Title { get; private set; }
		public string Price { get; private set; }
		public string CurrencyCode { get; private set; }

		internal SkuDetails(string sku)
		{
			Sku = sku;
			Title = sku;
			Price = prices.GetValueOrDefault(sku, string.Empty);
			CurrencyCode = prices.ContainsKey(sku) ? "JPY" : string.Empty;
		}
	}
}
