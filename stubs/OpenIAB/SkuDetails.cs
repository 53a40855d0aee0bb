// Stand-in for OnePF.SkuDetails (OpenIAB): what the store says about one product. The stand-in store
// has no catalogue, so it knows a product only by its id: the title is the id, and there is no
// price or currency.
namespace OnePF
{
	public class SkuDetails
	{
		public string Sku { get; private set; }
		public string Title { get; private set; }
		public string Price { get; private set; }
		public string CurrencyCode { get; private set; }

		internal SkuDetails(string sku)
		{
			Sku = sku;
			Title = sku;
			Price = string.Empty;
			CurrencyCode = string.Empty;
		}
	}
}
