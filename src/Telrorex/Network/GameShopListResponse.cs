using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameShopList: the products of one shop category and the banners.
	/// </summary>
	public class GameShopListResponse : ServerWebResponse
	{
		public ShopProductData[] shop_product_list;
		public BannerData[] banner_list;
	}
}
