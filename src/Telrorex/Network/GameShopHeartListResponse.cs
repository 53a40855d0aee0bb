using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameShopHeartList: the heart products, the store products among them and the
	/// banners.
	/// </summary>
	public class GameShopHeartListResponse : ServerWebResponse
	{
		public ShopProductData[] shop_product_list;
		public CpShopProductData[] product_list;
		public BannerData[] banner_list;
	}
}
